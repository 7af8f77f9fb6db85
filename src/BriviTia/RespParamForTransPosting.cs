/*
 * Carries the outcome of a transaction posting as a flat object that XmlSerializer can write or
 * read. Eight public properties map one-to-one onto private fields and onto XML elements whose
 * names and sequence are fixed by the attributes, not by the C# names. The getters and setters
 * only store and return values, so nothing is validated or defaulted here and callers fill every
 * field themselves.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace BriviTia
{
    public class RespParamForTransPosting
    {
        #region RespParamForTransPosting
        /// <summary>
        /// Being an int, Identifier defaults to 0 and is always written, while XmlSerializer leaves
        /// a null string property out of the XML.
        /// </summary>
        private int _Identifier;
        private string _RequestUUID;
        private string _TransactionID;
        private string _ClientUniqueID;
        private string _CorporateCode;
        private string _Successflag;
        private string _ErrorCode;
        private string _ErrorDescription;

        /// <summary>
        /// Every element carries an explicit Order, and XmlSerializer refuses a type where only
        /// some members set Order, so a new property needs one too, e.g. Order = 9.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Identifier", Order = 1)]
        public int Identifier
        {
            get { return this._Identifier; }
            set { this._Identifier = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "RequestUUID", Order = 2)]
        public string RequestUUID
        {
            get { return this._RequestUUID; }
            set { this._RequestUUID = value; }
        }

        /// <summary>
        /// The element is spelled TransactionId although the field is _TransactionID; only
        /// ElementName reaches the XML.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "TransactionId", Order = 3)]
        public string TransactionId
        {
            get { return this._TransactionID; }
            set { this._TransactionID = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "ClientUniqueID", Order = 4)]
        public string ClientUniqueID
        {
            get { return this._ClientUniqueID; }
            set { this._ClientUniqueID = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "CorporateCode", Order = 5)]
        public string CorporateCode
        {
            get { return this._CorporateCode; }
            set { this._CorporateCode = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Successflag", Order = 6)]
        public string Successflag
        {
            get { return this._Successflag; }
            set { this._Successflag = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "ErrorCode", Order = 7)]
        public string ErrorCode
        {
            get { return this._ErrorCode; }
            set { this._ErrorCode = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "ErrorDescription", Order = 8)]
        public string ErrorDescription
        {
            get { return this._ErrorDescription; }
            set { this._ErrorDescription = value; }
        }
        #endregion
        
    }
}
