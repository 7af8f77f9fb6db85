/*
 * Holds an account-validation request as five strings that XmlSerializer maps to child elements.
 * The web service casts its decrypted, deserialized input to this type and passes it to account
 * validation.
 */
using System.Xml.Serialization;

namespace BriviTia
{
    public class AccountWrap
    {
        /// <summary>
        /// These backing fields start as null, so an element missing from the input leaves its
        /// property null rather than empty.
        /// </summary>
        private string Identifier_para;
        private string RequestUUID_para;
        private string RequestDetails_para;
        private string RequestDatetime_para;
        private string CorporateCode_para;

        /// <summary>
        /// Order fixes the element sequence. Once any member sets Order, XmlSerializer requires it
        /// on every serialized member, so a new property here needs one too.
        /// </summary>
        [XmlElement(ElementName = "Identifier", Order = 1)]
        public string Identifier
        {
            get { return Identifier_para; }
            set { Identifier_para = value; }
        }
        [XmlElement(ElementName = "RequestUUID", Order = 2)]
        public string RequestUUID
        {
            get { return RequestUUID_para; }
            set { RequestUUID_para = value; }
        }

        [XmlElement(ElementName = "RequestDetails", Order = 3)]
        public string RequestDetails
        {
            get { return RequestDetails_para; }
            set { RequestDetails_para = value; }
        }

        [XmlElement(ElementName = "RequestDatetime", Order = 4)]
        public string RequestDatetime
        {
            get { return RequestDatetime_para; }
            set { RequestDatetime_para = value; }
        }

        [XmlElement(ElementName = "CorporateCode", Order = 5)]
        public string CorporateCode
        {
            get { return CorporateCode_para; }
            set { CorporateCode_para = value; }
        }
    }
}
