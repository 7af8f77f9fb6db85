/*
 * Converts objects to and from a simple XML form using reflection, and writes exceptions to a
 * daily text log. Serialization emits an XML declaration, then a root element named after the
 * object's type with the full type name in a type attribute, then one element per public property,
 * recursing into nested objects and lists. Deserialization reads the root's type attribute as a
 * request code and maps it through GetClass to a concrete type. It then creates that type and
 * copies each child element's text into the property of the same name. Failures in either
 * direction go through Error, which logs them, and yield null or an empty string instead of an
 * exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System.Reflection;
using System.IO;


namespace BriviTia
{
    public class ObjectAdapter
    {
        /// <summary>
        /// Format templates: {0} is the element name, and {1} in the root tag is the full type
        /// name.
        /// </summary>
        private const string _xmlRootStartTag = "<{0} type=\"{1}\">";
        private const string _xmlStartTag =  "<{0}>";
        private const string _xmlEndTag = "</{0}>";
        /// <summary>
        /// Scope name of the module that defines string. Properties whose type comes from a module
        /// with this name, such as string, int or DateTime, are written as plain text elements.
        /// </summary>
        private static readonly string _systemType = typeof(string).Module.ScopeName;

        /// <summary>
        /// Logs the exception under the hint ServiceErr and returns its message, whatever the
        /// length of its full text.
        /// </summary>
        public static string Error(Exception exception)
        {
            ErrorLogWrite(exception, "ServiceErr");
            if (exception.ToString().Length > 200)
            {
                return exception.Message.ToString();
            }
            else
            {
                return exception.Message.ToString();
            }
        }

        /// <summary>
        /// Appends a block with the time, message, inner exception, hint and stack trace to a file
        /// named Log_CoreService plus the day as dd-MMMyyyy plus .txt. Because path is empty, the
        /// file sits in the current directory. Any failure returns false instead of throwing.
        /// </summary>
        public static bool ErrorLogWrite(Exception Data, string Hint)
        {
            try
            {
                string sFileName;
                string path = "";

                sFileName = path + "Log_CoreService" + DateTime.Now.ToString("dd-MMMyyyy") + ".txt";
                if (File.Exists(sFileName))
                {
                    //the file is already there, so do nothing
                }
                else
                {
                    if (path != "")
                    {
                        DirectoryInfo di = new DirectoryInfo(path);
                        if (!di.Exists) di.Create();
                    }

                    FileStream fs = new FileStream(sFileName, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                    fs.Close();

                }

                StreamWriter sw = new StreamWriter(sFileName, true);
                sw.WriteLine("Date\t: " + DateTime.Now.ToShortDateString());
                sw.WriteLine("Time  : " + DateTime.Now.ToLongTimeString());
                sw.WriteLine("Error* : " + Data.Message);
                sw.WriteLine("InnerException* : " + Data.InnerException);
                sw.WriteLine("Hint : " + Hint);
                sw.WriteLine("Error Description: " + Data.StackTrace);
                sw.WriteLine("^^----------------------FINUtility_Log----------------------------^^");
                sw.Flush();
                sw.Close();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The root element must carry a type attribute of AccountValidation or TransactionPosting.
        /// Any other value gives an empty class name, so the instance cannot be created and the
        /// method logs the error and returns null.
        /// </summary>
        public static object Deserialization(string strXml)
        {
            try
            {
                strXml = strXml.Trim();
                string str = "";
                String Classname = "";

                XmlDocument doc = new XmlDocument();
                // With no resolver, external resources such as a DTD are not fetched while the
                // document loads.
                doc.XmlResolver = null;
                doc.LoadXml(strXml);
                //get type
                Classname = GetClass(doc.DocumentElement.GetAttribute("type").ToString());

                //create instance
                object _object = Activator.CreateInstance(Type.GetType(Classname));

                // The selection returns the root element itself, so the loop walks only the root's
                // direct children. A nested element is not recursed into; its whole text goes to
                // the property that matches its name.
                XmlNodeList nodes = doc.SelectNodes("/" + doc.DocumentElement.Name);

                foreach (XmlNode node in nodes.Item(0).ChildNodes)
                {
                    str = node.Name;

                    // Child elements with no matching public property are skipped. InnerText is a
                    // string, so a matching property of another type makes SetValue throw and the
                    // whole call return null.
                    PropertyInfo propertyInfo = _object.GetType().GetProperty(str);
                    if (propertyInfo != null)
                        propertyInfo.SetValue(_object, node.InnerText, null);
                }

                return _object;
            }
            catch (Exception ex)
            {
                Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Pieces are appended in order: declaration, root start tag, property elements, root end
        /// tag. An exception anywhere returns an empty string.
        /// </summary>
        public static string Serialization(object _object)
        {
            StringBuilder stringBuilder = new StringBuilder();
            try
            {
                stringBuilder.Append(DeclareXML());
                stringBuilder.Append(DeclareXMLRootElement(_object));
                stringBuilder.Append(CreateXML(_object));
                stringBuilder.Append(DeclareXMLRootEndElement(_object));

            }
            catch (Exception ex)
            {
                Error(ex);
                return string.Empty;
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Each public property is handled by its type. A List&lt;T&gt; writes one element per
        /// item, a system type writes an escaped text element, and anything else becomes a nested
        /// element built recursively. Example: a string property Code holding A&amp;B yields a Code
        /// element whose text is A&amp;amp;B.
        /// </summary>
        private static string CreateXML(object _object)
        {
            try
            {
                StringBuilder stringBuilder = new StringBuilder();
                PropertyInfo[] propertyInfo = _object.GetType().GetProperties();
                foreach (PropertyInfo propiedad in propertyInfo)
                {
                    // Only List<T> is treated as a collection; arrays and other collection types
                    // fall to the later branches.
                    if (propiedad.PropertyType.IsGenericType && propiedad.PropertyType.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        // A null list writes nothing at all.
                        object list = propiedad.GetValue(_object, null);
                        if (list != null)
                        {
                            stringBuilder.Append(CreateXMLCollection(propiedad, list as System.Collections.IEnumerable));
                        }
                    }
                    else if (propiedad.PropertyType.Module.ScopeName == _systemType)
                    {
                        stringBuilder.Append(DeclareXMLElement(propiedad, _object));
                    }
                    else
                    {
                        stringBuilder.Append(CreateXML(propiedad, propiedad.GetValue(_object, null)));
                    }
                }

                return stringBuilder.ToString();
            }
            catch (Exception ex)
            {
                Error(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Each item becomes its own element named after the list property. A list property Items
        /// with two entries therefore gives two Items elements side by side.
        /// </summary>
        private static string CreateXMLCollection(PropertyInfo _propertyInfo, System.Collections.IEnumerable _object)
        {
            StringBuilder stringBuilder = new StringBuilder();
            if (_object != null)
            {
                foreach (object item in _object)
                {
                    stringBuilder.Append(CreateXML(_propertyInfo, item));
                }
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// A null value still writes an empty start and end pair. DeclareXMLElement, by contrast,
        /// omits text properties whose value is null.
        /// </summary>
        private static string CreateXML(PropertyInfo _propertyInfo, object _object)
        {
            StringBuilder stringBuilder = new StringBuilder();
            if (_object != null)
            {
                stringBuilder.Append(DeclareXMLStartElement(_propertyInfo));
                stringBuilder.Append(CreateXML(_object));
                stringBuilder.Append(DeclareXMLEndElement(_propertyInfo));
            }
            else
            {
                stringBuilder.Append(DeclareXMLStartElement(_propertyInfo));
                stringBuilder.Append(DeclareXMLEndElement(_propertyInfo));
            }
            return stringBuilder.ToString();
        }

        private static string DeclareXMLElement(PropertyInfo _propertyInfo, object _object)
        {
            object value = _propertyInfo.GetValue(_object, null);
            if (value != null)
            {
                // SecurityElement.Escape replaces the XML special characters in the value, so text
                // such as A<B cannot break the markup.
                return string.Format("{0}{1}{2}", string.Format(_xmlStartTag, _propertyInfo.Name), System.Security.SecurityElement.Escape(value.ToString()), string.Format(_xmlEndTag, _propertyInfo.Name));
            }
            return string.Empty;
        }

        private static string DeclareXMLStartElement(PropertyInfo _propertyInfo)
        {
            return string.Format(_xmlStartTag, _propertyInfo.Name);
        }

        private static string DeclareXMLEndElement(PropertyInfo _propertyInfo)
        {
            return string.Format(_xmlEndTag, _propertyInfo.Name);
        }

        private static string DeclareXML()
        {
            return "<?xml version=\"1.0\"?>";
        }

        private static string DeclareXMLRootElement(Object _object)
        {
            return string.Format(_xmlRootStartTag, _object.GetType().Name, _object.GetType().FullName);
        }

        private static string DeclareXMLRootEndElement(Object _object)
        {
            // Only the type's short name is used; the extra argument has no placeholder in the
            // end-tag template.
            return string.Format(_xmlEndTag, _object.GetType().Name, _object.GetType().FullName);
        }
        /// <summary>
        /// Maps a request code to an assembly-qualified type name. Unknown codes return an empty
        /// string.
        /// </summary>
        private static string GetClass(string reqCode)
        {
            string classname = "";

            switch (reqCode)
            {
                case "AccountValidation":
                    {
                        classname = "BriviTia.AccountWrap,BriviTia";
                        break;
                    }
                case "TransactionPosting":
                    {
                        classname = "BriviTia.TransactionWrap,BriviTia";
                        break;
                    }

            }

            return classname;
        }
    }
}
