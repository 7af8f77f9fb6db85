/*
 * Describes the account-validation reply. It echoes the request's identifying fields and adds
 * StatusFlag, ErrorCode and ErrorDescription, serialized as child elements in the declared Order.
 */
using System.Xml.Serialization;

namespace BriviTia
{
    public class RespParamForAccountValidation
    {


        /// <summary>
        /// Identifier is an int here, unlike the string in AccountWrap. It defaults to 0 and
        /// serializes as a number, and deserializing an empty or non-numeric Identifier element
        /// throws.
        /// </summary>
        int Identifier_para;
        string RequestUUID_para;
        string RequestDetails_para;
        string CorporateCode_para;
        string StatusFlag_para;
        string ErrorCode_para;
        string ErrorDescription_para;

        [XmlElement(ElementName = "Identifier", Order = 1)]
        public int Identifier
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

        /// <summary>
        /// The reply has no RequestDatetime, so Order 4 here is CorporateCode, while CorporateCode
        /// is 5 in the request.
        /// </summary>
        [XmlElement(ElementName = "CorporateCode", Order = 4)]
        public string CorporateCode
        {
            get { return CorporateCode_para; }
            set { CorporateCode_para = value; }
        }
        /// <summary>
        /// The outcome fields are plain strings, and this class enforces no set of allowed values.
        /// </summary>
        [XmlElement(ElementName = "StatusFlag", Order = 5)]
        public string StatusFlag
        {
            get { return StatusFlag_para; }
            set { StatusFlag_para = value; }
        }

        [XmlElement(ElementName = "ErrorCode", Order = 6)]
        public string ErrorCode
        {
            get { return ErrorCode_para; }
            set { ErrorCode_para = value; }
        }
        [XmlElement(ElementName = "ErrorDescription", Order = 7)]
        public string ErrorDescription
        {
            get { return ErrorDescription_para; }
            set { ErrorDescription_para = value; }
        }

    }
}
