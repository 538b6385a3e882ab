using ZalmeRix.Model.Server;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;

using System;

namespace DordeVia.Model.Client.PAE
{

    /// <summary>
	/// Defines a command that sends transaction data to a Primary Payment Application.
	/// </summary>
	public class CommandPAEProcessTransaction : CommandCallServiceFunction
    {

        #region Nested Classes

        /// <summary>
        /// Tells how to read ItemResponse.VariantValue. The numeric values must match what the
        /// payment application sends.
        /// </summary>
        public enum ItemResponse_VariantID
        {

            /// <summary>
            /// VariantValue holds an ItemResponse_Variant0Data, a code and a message for the
            /// display.
            /// </summary>
            LCD_Code_Msg = 0,

            /// <summary>
            /// VariantValue holds an ItemResponse_Variant1Data, which has the
            /// PAETransactionResponse fields.
            /// </summary>
            AckRequest = 1,

            /// <summary>
            /// VariantValue holds an ItemResponse_Variant2Data, the entry mode and card HMAC.
            /// </summary>
            CardHashOutput = 2,
 
        }


        /// <summary>
        /// The outcome returned by GetResponse. HTTPResponseCode, PaymentResponse and Item are
        /// filled by name from the payload JSON.
        /// </summary>
        public class PAETransactionResponseData 
            : IServerResponseData
        {

            #region Public Properties

            /// <summary>
            /// Nullable, so a payload without this code can be told apart from a code of zero.
            /// </summary>
            public uint? PAERespCode
            {

                get;
                set;
            }

            public int HTTPResponseCode
            {

                get;
                set;
            }
            public PAETransactionResponse PaymentResponse
            {

                get;
                set;
            }

            /// <summary>
            /// An intermediate item such as a prompt, acknowledgement request or card hash. Its
            /// VariantID gives the shape of VariantValue.
            /// </summary>
            public ItemResponse Item
            {

                get;
                set;
            }



            #endregion


        }

        /// <summary>
        /// A tagged value whose VariantValue is kept as raw JSON until VariantID says which class
        /// to convert it to.
        /// </summary>
        public class ItemResponse
        {

            #region Public Properties

            public ItemResponse_VariantID VariantID
            {
                get;
                set;
            }

            public JObject VariantValue
            {
                get;
                set;
            }

            #endregion
        }
        
        public class ItemResponse_Variant0Data
        {

            #region Public Properties

            public int LCD_Code
            {
                get;
                set;
            }

            public string LCD_Msg
            {
                get;
                set;
            }

            #endregion

            
        }

        /// <summary>
        /// Has the same fields as PAETransactionResponse, so an acknowledgement request carries a
        /// full transaction result.
        /// </summary>
        public class ItemResponse_Variant1Data
            : PAETransactionResponse
        {
            // Empty
        }

        public class ItemResponse_Variant2Data
        {

            #region Public Properties

            public string POSEntryMode
            {

                get;
                set;
            }

            public string CardHMAC
            {

                get;
                set;
            }

            #endregion


        } //ItemResponse_Variant2Data


        /// <summary>
        /// Defines the context of information for a Bad Card Read condition.
        /// </summary>
        public class BadCardRead
        {
            /// <summary>
            /// Identifies the condition.  Can be one of the following:
            /// SwippedCardNotSupported
            /// SwipeCardAllowed
            /// SwipeCardNotAllowed
            /// NotNext
            /// </summary>
            public string Condition
            {
                get;
                set;
            }

            /// <summary>
            /// The message that can be displayed to the user.
            /// </summary>
            public string Message
            {
                get;
                set;
            }

            /// <summary>
            /// The entry mode that is allowed.  
            /// Can have more than one, i.e., "MAGSTRIPE|EMV|EMVCTLS|KEYED|"
            /// Consumers of this response are expected to use this mode to retry
            /// this transaction (that populated the AllowedEntryMode field)
            /// </summary>
            public string AllowedEntryMode
            {
                get;
                set;
            }


            /// <summary>
            /// Indicates whether or not the consumer should retry the card reader.
            /// This can be Y or N.
            /// </summary>
            public string Retry
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Defines data associated with an executed Payment Transaction.
        /// </summary>
        /// <remarks>
        /// The information in this structure is read from/written to the 
        /// Payment Transaction Data (PTDATA) file upon each processed tranaction.  If the reply
        /// information changes (for example, fields are added per tranaction
        /// type), the field list and encode/decode logic needs to be updated.
        /// </remarks>
        public class PAETransactionResponse
        {

            #region Public Properties

            /// <summary>
            /// Indicates whether or not the 'Amount' requested has been authorized.
            /// </summary>
            public string Authorized { get; set; }

            /// <summary>
            /// Database TRANSACTON_ID for the Transaction.  On manual Auth Only Transactions,
            /// this value can be changed by sending a valid value in the TRANSACTIONID field.
            /// </summary>
            public string TransactionId { get; set; }
            /// <summary>
            /// The ePN External Payment Id.
            /// </summary>
            public string PaymentId { get; set; }

            /// <summary>
            /// Token that identifies a stored card.  When requesting a token (MCT), this will
            /// contain the token identifier for the card on file.
            /// On MSD transactions, this will contain the FPAN returned after pin validation.
            /// On manual transactions where the card number is entered, this field will contain
            /// the hash value for the card if the value of Tokenize is Y.
            /// </summary>
            /// <remarks>
            /// This applies to both server modes and builds on a per-transaction basis.
            /// For example, when a transaction within a client session requests 
            /// Tokenize = Y, CardToken will contain the token on the response.  When
            /// a successive transaction within the same session does not request 
            /// Tokenize = Y, CardToken will not be contained on the response.  Note that
            /// CardToken can apply to multiple cards (up to 8 in client mode and 10 in
            /// server mode).  In these cases, CardToken will contain the value of the
            /// card for the '[x]ST' field specified (i.e, the 'active' card) in the request.
            /// </remarks>
            public string CardToken { get; set; }


            /// <summary>
            /// Card data sent from an MPPTSR reader will yield a unique TokenTransactionID.
            /// This token transaction ID is also expected as part of a refund transaction 
            /// where a "Token" is not available on the request.  When TokenTransactionID is
            /// received on a transaction (either refund or auth), this field will contain the 
            /// TokenTransactionId for the card on file.
            /// </summary>
            public String TokenTransactionId { get; set; }

            /// <summary>
            /// The error or status text returned by the processing network.
            /// </summary>
            public string ProcessorMsg { get; set; }

            /// <summary>
            /// Processor number that identifies the transaction (for example, for look-ups on refunds or voids
            /// for 'CompleteSale' or 'Refund' service requests).
            /// </summary>
            public string ProcessorTransactionId { get; set; }


            /// <summary>
            /// Approval number (for example, received from the card-issuing bank/network.
            /// </summary>
            public string Authorization { get; set; }

            /// <summary>
            /// Approved amount.
            /// </summary>
            public string AmountAuthorized { get; set; }

            /// <summary>
            /// The error or status code returned by the processing network.
            /// This can be a numeric or HEX value depending on the processor.
            /// </summary>
            public string ProcessorCode { get; set; }


            /// <summary>
            /// Contains information about retrieving transaction data for this transaction
            /// from the current processor.
            /// </summary>
            public string ProcessorReference { get; set; }

            /// <summary>
            /// The CVV2 processing code.
            /// </summary>
            public string ProcessorCVVResponse { get; set; }

            /// <summary>
            /// The AVS processing code. 
            /// </summary>
            public string ProcessorAVSResponse { get; set; }

            /// <summary>
            /// The receipt data as provided by the servce itself.  This is defined as 
            /// a flat string with field delimiters '|' and line delimiters '&lt;br&gt;' and is provided
            /// in such a manner that it can be displayed in the same order (as it was received 
            /// by the service) in a panel which uses an HTML-style tag.
            /// </summary>
            /// <remarks>
            /// To retrieve an individual field from the receipt data shown here, use a component which
            /// has the capability of using the 'split' command, specifying 
            /// a split string delimiter of '&lt;br /&gt;' to separate each line, and then
            /// splitting each line using the appropriate field delimiter '|' (see Service Request Syntax).
            /// </remarks>
            public string ReceiptData { get; set; }

            public string QueryResult { get; set; }

            public string Expiry
            {
                get;
                set;
            }

            public string BinInfo
            {
                get;
                set;
            }

            /// <summary>
            /// Set when the card read failed; its AllowedEntryMode and Retry show how the
            /// transaction may be tried again.
            /// </summary>
            public CommandPAEProcessTransaction.BadCardRead BadCardRead
            {
                get;
                set;
            }

            public string AllowedEntryModes
            {
                get;
                set;
            }

            public string MerchantID { get; set; }

            /// <summary>
            /// EMV tag information.
            /// </summary>
            public string EmvTags { get; set; }


            /// <summary>
            /// Error reporting.
            /// </summary>
            public string Errors { get; set; }


            public string BatchId
            {
                get;
                set;
            }


            /// <summary>
            /// MerchantTN
            /// </summary>
            public string ExternalTransactionId
            {
                get;
                set;
            }


            /// <summary>
            /// StoreTransationId
            /// </summary>
            public string OfflineTransactionId
            {
                get;
                set;
            }

            #endregion


        } //PAETransactionResponse
        #endregion


        #region Constructors

        /// <summary>
        /// Builds the JSON request for one transaction. Nullable parameters left as null are not
        /// sent at all.
        /// </summary>
        public CommandPAEProcessTransaction(
            string deviceIdent,
            string paeClientName,

            int transactionType,
            string paymentUser,
            string transactionid,
            string externaltransactionid,
            long amount,

            Boolean pinCapture,
            string posCardType,

            EventHandler receiveResponseEventAction = null,
            Int64? amountOther = null,
            Int64? amountTip = null,
            Boolean? allowPartial = null,

            Boolean? tokenize = null,
            string cardToken = null,
            string citMitType = null,
            string mitCategory = null,
            string tokenTransactionID = null,

            string cvv2 = null,
            string avs = null,
            string zip = null,

            Boolean? deleteToken = null,
            Byte?    posActiveAck = null,
            Byte? posActiveAckRepeat = null
            )
            : base(receiveResponseEventAction)
        {

            // The call can wait indefinitely for the payment application, since a transaction
            // waits on card entry and prompts; a finite timeout here would abandon a transaction
            // still in progress.
            _timeout = TimeSpan.MaxValue;

            var paeTransactionData = new JObject();
            paeTransactionData.Add("DeviceIdent", deviceIdent);
            paeTransactionData.Add("PAEClientName", paeClientName);

            JObject jtransactionData = new JObject();

            jtransactionData.Add("transactionType", transactionType);
            jtransactionData.Add("PaymentUser", paymentUser);
            jtransactionData.Add("transactionid", transactionid);

            // Optional values are added only when supplied, so the payment application sees the
            // key as absent rather than null and applies its own default.
            if (externaltransactionid != null)
            {
                jtransactionData.Add("externaltransactionid", externaltransactionid);
            }

            // The amount is sent as a whole number, so any scaling to currency units is the
            // caller's responsibility.
            jtransactionData.Add("amount", amount);

            if (amountOther != null)
            {
                jtransactionData.Add("amountOther", amountOther);
            }

            if (amountTip != null)
            {
                jtransactionData.Add("amountTip", amountTip);
            }

            if (allowPartial != null)
            {
                jtransactionData.Add("AllowPartial", allowPartial);
            }

            if (deleteToken != null)
            {
                jtransactionData.Add("deleteToken", deleteToken);
            }

            // PinCapture and POSCardType are always sent, even when false or null, unlike the
            // optional fields around them.
            jtransactionData.Add("PinCapture", pinCapture);
            jtransactionData.Add("POSCardType", posCardType);

            if (tokenize != null)
            {
                jtransactionData.Add("Tokenize", tokenize);
            }

            if (cardToken != null)
            {
                jtransactionData.Add("CardToken", cardToken);
            }

            if (citMitType != null)
            {
                jtransactionData.Add("CITMITType", citMitType);
            }

            if (mitCategory != null)
            {
                jtransactionData.Add("MITCategory", mitCategory);
            }

            if (tokenTransactionID != null)
            {
                jtransactionData.Add("TokenTransactionID", tokenTransactionID);
            }

            if (cvv2 != null)
            {
                jtransactionData.Add("CVV2", cvv2);
            }

            if (avs != null)
            {
                jtransactionData.Add("AVS", avs);
            }

            if (zip != null)
            {
                jtransactionData.Add("ZIP", zip);
            }

            // posActiveAck and posActiveAckRepeat go out as numbers in the range 0 to 255, because
            // they are bytes.
            if (posActiveAck != null)
            {
                jtransactionData.Add("posActiveAck", posActiveAck);
            }

            if (posActiveAckRepeat != null)
            {
                jtransactionData.Add("posActiveAckRepeat", posActiveAckRepeat);
            }

            // The transaction fields are nested under "TransactionData", while DeviceIdent and
            // PAEClientName stay at the top level to route the request.
            paeTransactionData.Add("TransactionData", jtransactionData);

            // Generate our data as JSON
            GenerateData(
                ServiceName.PAE,
                1,
                JsonConvert.SerializeObject(paeTransactionData)
            );

        } //constructor


        #endregion


        #region Instance Method Implementation


        public override IServerResponseData GetResponse(
            object response
            )
        {
            // Assumption: If there is a response, then it is a JObject - we will try to convert the Payload into
            //    a PAETransactionResponseData object
            CommandCallServiceFunctionResponseData responseData;

            IServerResponseData returnVal = null;

            if (response != null)
            {
                // JObject.FromObject accepts whatever object the transport delivered, so the
                // payload is read the same way whether it arrived typed or as raw JSON.
                JObject jObject = JObject.FromObject(response);

                responseData = jObject.ToObject<CommandCallServiceFunctionResponseData>();
                // A null envelope or an empty Payload yields a null result rather than an
                // exception, so callers must treat null as "no transaction outcome".
                if (
                    (responseData != null) &&
                    !String.IsNullOrEmpty(responseData.Payload)
                )
                {
                    // Assumption: the payload is generic JSON that can be converted into some kind of
                    //    object.
                    returnVal = JsonConvert.DeserializeObject<CommandPAEProcessTransaction.PAETransactionResponseData>(responseData.Payload);
                }
            }

            return returnVal;

        } //GetResponse


        #endregion


        #region Public Properties



        /// <summary>
        /// Excluded from serialization because it only looks through to CurrentResponse.
        /// </summary>
        [JsonIgnore]
        public CommandPAEProcessTransaction.PAETransactionResponseData CurrentResponsePayload
        {
            get
            {
                // The as cast gives null, not an exception, when the current payload is absent or
                // of another type.
                return CurrentResponse.Payload as CommandPAEProcessTransaction.PAETransactionResponseData;
            }
        }


        #endregion


    }
}
