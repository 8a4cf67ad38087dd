/*
 * Prepares the process before the main window opens. OnStartup patches the executable's config
 * file through WriteSetting, sets the default UI language of all framework elements to the current
 * culture, and reads the -i and -s command-line flags. The static fields are state shared with the
 * main window, which reads disableStylusInput, fills settings and globalSettings, and stops
 * kds_server when it closes.
 */
using System;
using System.Windows;
using ZeusPOS.Core;
using System.Globalization;
using System.Windows.Markup;
using System.Windows.Media;
using ZeusPOS.Helpers;
using SuperSimpleTcp;
using System.Xml;
using System.Configuration;
using System.IO;
using System.Reflection;
using ZeusPOSBusiness.Helpers;
using ZeusPOSBusiness.SystemSetup;
using FirebirdSql.Data.FirebirdClient;
using Configuration = System.Configuration;

namespace ZeusPOSDisplay
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Created and loaded by the main window's Window_Loaded and read back by its SaveConfig;
        /// null until that has run.
        /// </summary>
        public static ZeusPOSDisplay.Views.DisplaySettings settings;
        public static string CurrentCultureTag { get; set; }
        public static ZeusPOSSettings globalSettings { get; set; }

        #region "Declarations"

        public static SimpleTcpServer kds_server;
        public static string kds_ipaddress;
        public static int kds_port;
        /// <summary>
        /// Stays true unless -i is passed; the main window strips tablet support only while it is
        /// true.
        /// </summary>
        public static bool disableStylusInput = true;

        #endregion

        /// <summary>
        /// Invoked at startup.  Handles application initialization and
        /// processing of command line arguments.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnStartup(StartupEventArgs e)
        {
            // Runs first so the config file is complete before any code opens it. A missing file
            // throws out of OnStartup, because the load sits outside WriteSetting's try.
            WriteSetting();

            // Without this override, WPF elements format dates and numbers as en-US whatever the
            // machine culture is.
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement),
                 new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));

            // Retrieve settings
            for (int i = 0; i != e.Args.Length; ++i)
            {
                // Flags are matched exactly and case-sensitively; other arguments are ignored, and
                // both flags may be given together.
                if (e.Args[i] == "-i") // Enable stylus input for the app
                {
                    disableStylusInput = false;
                }

                if (e.Args[i] == "-s") // Force software rendering for the app
                {
                    RenderOptions.ProcessRenderMode = System.Windows.Interop.RenderMode.SoftwareOnly;
                }

            }

            base.OnStartup(e);

        }

        private static XmlDocument loadConfigDocument()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(getConfigFilePath());
                return doc;
            }
            catch (System.IO.FileNotFoundException e)
            {
                // Only a missing file is wrapped with this message; other load errors, such as
                // malformed XML, propagate unchanged.
                throw new Exception("No configuration file found.", e);
            }
        }

        private static string getConfigFilePath()
        {
            // For example, an assembly at ZeusPOSDisplay.exe gives ZeusPOSDisplay.exe.config, the
            // file the configuration system reads.
            return Assembly.GetExecutingAssembly().Location + ".config";
        }

        private static void WriteSetting()
        {
            XmlDocument doc = loadConfigDocument();
            XmlNode node = doc.SelectSingleNode("//configuration");
            if (node != null)
            {
                try
                {
                    XmlElement configSections = (XmlElement)node.SelectSingleNode("configSections");
                    // All patching depends on configSections being absent: a file that already has
                    // it is left untouched and never saved, even if it has no entityFramework
                    // element.
                    if (configSections == null)
                    {
                        var entityFrameworkSection = @"<section name=""entityFramework"" type=""System.Data.Entity.Internal.ConfigFile.EntityFrameworkSection, EntityFramework, Version=6.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"" requirePermission=""false"" />
  ";
                        configSections = doc.CreateElement("configSections");
                        configSections.InnerXml = entityFrameworkSection;
                        // configSections has to be the first child of configuration for the file to load.
                        node.PrependChild(configSections);

                        // The entityFramework element, with the Firebird default connection
                        // factory and both providers, is added only when none exists, right after
                        // the new configSections.
                        XmlElement entityFramework = (XmlElement)node.SelectSingleNode("entityFramework");
                        if (entityFramework == null)
                        {
                            var originalEntityFramework = @"<defaultConnectionFactory type=""EntityFramework.Firebird.FbConnectionFactory, EntityFramework.Firebird"" />
<providers>
    <provider invariantName =""System.Data.SqlClient"" type=""System.Data.Entity.SqlServer.SqlProviderServices, EntityFramework.SqlServer"" />
    <provider invariantName =""FirebirdSql.Data.FirebirdClient"" type=""EntityFramework.Firebird.FbProviderServices, EntityFramework.Firebird"" />
</providers>
";
                            entityFramework = doc.CreateElement("entityFramework");
                            entityFramework.InnerXml = originalEntityFramework;
                            node.InsertAfter(entityFramework, node.SelectSingleNode("configSections"));
                        }

                        // Saving happens only in this branch, so later runs find configSections
                        // and skip the whole patch.
                        doc.Save(getConfigFilePath());
                    }


                }
                catch (Exception ex)
                {
                    // Errors while editing or saving are shown, and startup continues with the
                    // file as it already was on disk.
                    MessageBox.Show("ERROR: " + ex.Message);
                }
            }
        }
    }
}
