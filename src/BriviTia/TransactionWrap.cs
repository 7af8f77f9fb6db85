/*
 * Mirrors the transaction fields as plain strings for XML exchange: XmlSerializer maps each of the
 * 21 properties to an element whose name and position come from its attribute, from Identifier
 * first to ErrorDescription last. Unlike the typed transaction object, the identifier and amount
 * are text here. This type does no parsing or validation, so any value, including an empty or
 * malformed number, passes through unchanged.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace BriviTia
{
    public class TransactionWrap
    {
        #region TransactionWrap
        /// <summary>
        /// Fields reuse the typed transaction class's backing-field names with an underscore
        /// prefix; only the attribute ElementName values reach the XML.
        /// </summary>
        private string _Appl_User_ID;
        private string _Req_id;
        private string _txn_nmbr;
        private string _Req_dt_time;
        private string _Corp_code;
        /// <summary>
        /// The amount is held as text, so a value such as 1500.50 keeps its exact digits and
        /// trailing zero rather than being read as a double.
        /// </summary>
        private string _Txn_amnt;
        private string _pmode;
        private string _Chq_date;
        private string _Chq_nmbr;
        private string _Micr_nmbr;
        private string _PaymentStts_flg;
        private string _Payment_Type;
        private string _UTR_No;
        private string _Beneficiary_Name;
        private string _Remitter_IFSC;
        private string _Remitter_Name;
        private string _Remitter_Acid;
        private string _Clt_txn_id;
        private string _Stts_flg;
        private string _Err_cd;
        private string _Err_desc;

        /// <summary>
        /// Identifier is a string here, so a missing element leaves null instead of 0, and a
        /// non-numeric value is accepted as it is.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Identifier", Order = 1)]
        public string Identifier
        {
            get { return this._Appl_User_ID; }
            set { this._Appl_User_ID = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "RequestUUID", Order = 2)]
        public string RequestUUID
        {
            get { return this._Req_id; }
            set { this._Req_id = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "TransactionId", Order = 3)]
        public string TransactionId
        {
            get { return this._txn_nmbr; }
            set { this._txn_nmbr = value; }
        }

        /// <summary>
        /// RequestDatetime exists here and in the typed class but not in the posting response type,
        /// which carries only eight of these fields.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "RequestDatetime", Order = 4)]
        public string RequestDatetime
        {
            get { return this._Req_dt_time; }
            set { this._Req_dt_time = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "CorporateCode", Order = 5)]
        public string CorporateCode
        {
            get { return this._Corp_code; }
            set { this._Corp_code = value; }
        }

        /// <summary>
        /// Order numbers run 1 to 21 without gaps; XmlSerializer needs Order on every element once
        /// any member uses it, so a new property needs one too.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "TransactionAmount", Order = 6)]
        public string TransactionAmount
        {
            get { return this._Txn_amnt; }
            set { this._Txn_amnt = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "PaymentMode", Order = 7)]
        public string PaymentMode
        {
            get { return this._pmode; }
            set { this._pmode = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "ChequeDate", Order = 8)]
        public string ChequeDate
        {
            get { return this._Chq_date; }
            set { this._Chq_date = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "ChequeNumber", Order = 9)]
        public string ChequeNumber
        {
            get { return this._Chq_nmbr; }
            set { this._Chq_nmbr = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "MicrNumber", Order = 10)]
        public string MicrNumber
        {
            get { return this._Micr_nmbr; }
            set { this._Micr_nmbr = value; }
        }

        /// <summary>
        /// Element names match the typed class's property names one for one, e.g. PaymentFlag,
        /// UTRNo and RemitterAcid, so values can be copied across by name.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "PaymentFlag", Order = 11)]
        public string PaymentFlag
        {
            get { return this._PaymentStts_flg; }
            set { this._PaymentStts_flg = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "PaymentType", Order = 12)]
        public string PaymentType
        {
            get { return this._Payment_Type; }
            set { this._Payment_Type = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "UTRNo", Order = 13)]
        public string UTRNo
        {
            get { return this._UTR_No; }
            set { this._UTR_No = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "BeneficiaryName", Order = 14)]
        public string BeneficiaryName
        {
            get { return this._Beneficiary_Name; }
            set { this._Beneficiary_Name = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "RemitterIFSC", Order = 15)]
        public string RemitterIFSC
        {
            get { return this._Remitter_IFSC; }
            set { this._Remitter_IFSC = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "RemitterName", Order = 16)]
        public string RemitterName
        {
            get { return this._Remitter_Name; }
            set { this._Remitter_Name = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "RemitterAcid", Order = 17)]
        public string RemitterAcid
        {
            get { return this._Remitter_Acid; }
            set { this._Remitter_Acid = value; }
        }

        /// <summary>
        /// ClientUniqueID, Successflag, ErrorCode and ErrorDescription share names with the posting
        /// response type, though there their Order is 4 and 6 to 8 instead of 18 to 21.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "ClientUniqueID", Order = 18)]
        public string ClientUniqueID
        {
            get { return this._Clt_txn_id; }
            set { this._Clt_txn_id = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Successflag", Order = 19)]
        public string Successflag
        {
            get { return this._Stts_flg; }
            set { this._Stts_flg = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "ErrorCode", Order = 20)]
        public string ErrorCode
        {
            get { return this._Err_cd; }
            set { this._Err_cd = value; }
        }

        /// <summary>
        /// ErrorDescription is the last element, Order 21; a null value is left out of the XML
        /// rather than written as an empty element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "ErrorDescription", Order = 21)]
        public string ErrorDescription
        {
            get { return this._Err_desc; }
            set { this._Err_desc = value; }
        }
        #endregion
    }
}
