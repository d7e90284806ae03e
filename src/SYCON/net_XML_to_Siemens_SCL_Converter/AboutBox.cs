/*
 * A WPF About dialog whose read-only string properties describe the running program. Each value
 * comes from an attribute on the executing assembly and falls back to text found by an XPath query
 * in an XML document. That document is taken from the "aboutProvider" resource through
 * ResourceXmlDocument, which caches it after the first successful lookup. Clicking a hyperlink
 * opens its URI in a new process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Xml;

namespace SYCON.net_XML_to_Siemens_SCL_Converter
{
    public partial class AboutBox : Window
    {

        /// <summary>
        /// constructors
        /// </summary>
        protected AboutBox()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Setting Owner ties the dialog to the parent window that shows it.
        /// </summary>
        public AboutBox(Window parent) : this()
        {
            this.Owner = parent;
        }
        
        private void hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            if (e.Uri != null && !String.IsNullOrEmpty(e.Uri.OriginalString))
            {
                // The absolute form of the URI is handed to Process.Start, which lets the shell
                // choose the program that opens it.
                string navigateUri = e.Uri.AbsoluteUri;
                Process.Start(new ProcessStartInfo(navigateUri));

                // Marking the event handled stops any further handling of this navigation.
                e.Handled = true;
            }
        }


        #region public string properties
        public string ProductTitle
        {
            get
            {
                string productTitle = CalculatePropertyValue<AssemblyTitleAttribute>(propertyNameTitle, xPathTitle);

                // A null or empty title from both the attribute and the resource falls back to the
                // assembly's file name without its extension, so "Tool.exe" gives "Tool".
                if (String.IsNullOrEmpty(productTitle))
                {
                    productTitle = Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
                }
                return productTitle;
            }
        }

        public string Version
        {
            get
            {
                string productVersion = String.Empty;
                // The version comes from the assembly name rather than from an attribute, so it
                // goes through neither CalculatePropertyValue nor its fallback.
                Version ver = Assembly.GetExecutingAssembly().GetName().Version;
                if (ver != null)
                {
                    productVersion = ver.ToString();
                }
                else
                {
                    // if the assembly version info isn't available, pick it up from the resources
                    productVersion = this.GetLogicalResourceString(xPathVersion);
                }
                return productVersion;
            }
        }

        public string Description
        {
            get
            {
                return CalculatePropertyValue<AssemblyDescriptionAttribute>(propertyNameDescription, xPathDescription);
            }
        }

        public string Product
        {
            get
            {
                return CalculatePropertyValue<AssemblyProductAttribute>(propertyNameProduct, xPathProduct);
            }
        }

        public string Copyright
        {
            get
            {
                return CalculatePropertyValue<AssemblyCopyrightAttribute>(propertyNameCopyright, xPathCopyright);
            }
        }

        public string Company
        {
            get
            {
                return CalculatePropertyValue<AssemblyCompanyAttribute>(propertyNameCompany, xPathCompany);
            }
        }

        public string LinkText
        {
            get
            {
                return GetLogicalResourceString(xPathLink);
            }
        }

        public string LinkUri
        {
            get
            {
                // The "@Uri" step selects an attribute node, so GetLogicalResourceString returns
                // that attribute's value rather than element text.
                return GetLogicalResourceString(xPathLinkUri);
            }
        }
        #endregion

        /// <summary>
        /// static initialization
        /// </summary>

        const string propertyNameTitle = "Title";
        const string propertyNameDescription = "Description";
        const string propertyNameProduct = "Product";
        const string propertyNameCopyright = "Copyright";
        const string propertyNameCompany = "Company";

        const string xPathRoot = "ApplicationInfo/";
        const string xPathTitle = "ApplicationInfo/Title";
        const string xPathVersion = "ApplicationInfo/Version";
        const string xPathDescription = "ApplicationInfo/Description";
        const string xPathProduct = "ApplicationInfo/Product";
        const string xPathCopyright = "ApplicationInfo/Copyright";
        const string xPathCompany = "ApplicationInfo/Company";
        const string xPathLink = "ApplicationInfo/Link";
        const string xPathLinkUri = "ApplicationInfo/Link/@Uri";

        /// <summary>
        /// Lazily filled cache for ResourceXmlDocument; it stays null until the resource is found.
        /// </summary>
        XmlDocument xmlDoc;

        protected virtual XmlDocument ResourceXmlDocument
        {
            get
            {
                // A failed lookup leaves the field null, so the resource search runs again on the
                // next read.
                if (xmlDoc == null)
                {
                    XmlDataProvider xdp = this.TryFindResource("aboutProvider") as XmlDataProvider;
                    if (xdp != null)
                    {
                        xmlDoc = xdp.Document;
                    }
                }

                return xmlDoc;
            }
        }
        
        private string CalculatePropertyValue<T>(string propertyName, string xpathQuery) 
        {
            string propertyValue = String.Empty;

            // Inherited attributes are excluded, and only the first matching attribute is read.
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(T), false);
            if (attributes.Length > 0)
            {
                T ti = (T)(attributes[0]);
                PropertyInfo pi = ti.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
                if (pi != null)
                {
                    // The "as" cast yields null when the property is not a string.
                    propertyValue = pi.GetValue(attributes[0], null) as string;
                }
            }

            // Only an exact empty string triggers the resource fallback, so a null value from the
            // attribute is returned as null.
            if (propertyValue == String.Empty)
            {
                propertyValue = GetLogicalResourceString(xpathQuery);
            }

            return propertyValue;
        }

        protected virtual string GetLogicalResourceString(string xpathQuery)
        {
            string logicalText = String.Empty;

            XmlDocument xmlDoc = this.ResourceXmlDocument;
            if (xmlDoc != null)
            {
                // Only the first node that matches the query is used, and the result stays empty
                // when the document or the node is missing.
                XmlNode node = xmlDoc.SelectSingleNode(xpathQuery);
                if (node != null)
                {
                    if (node is XmlAttribute)
                    {
                        logicalText = node.Value;
                    }
                    else
                    {
                        // For an element, InnerText joins the text of all its descendants.
                        logicalText = node.InnerText;
                    }
                }
            }

            return logicalText;
        }
        
    }
}
