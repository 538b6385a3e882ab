namespace ValreVik.Properties
{
    /// <summary>
    /// Strongly typed access to the images in Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("ValreVik.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// The logo shown at the top of the window.
        /// </summary>
        internal static global::System.Drawing.Bitmap IDTech
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("IDTech"); }
        }
    }
}
