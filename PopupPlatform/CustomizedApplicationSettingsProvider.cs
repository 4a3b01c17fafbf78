/*
 * Loads and saves application settings as key=value lines in an ini file. The file is either
 * config.ini beside the executable or a file named on the command line as
 * DefaultConfigSettings=path. The constructor fixes the path once. GetPropertyValues rereads the
 * file into the shared fIniFileDictionary on every load. SetPropertyValues merges the incoming
 * values into that dictionary and rewrites the whole file from it, so keys read earlier but absent
 * from the saved property set are still written back. Values travel as serialized strings; the
 * settings framework converts them to typed values.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Windows.Forms;

namespace PopupPlatform
{
    class CustomizedApplicationSettingsProvider : SettingsProvider
    {
        #region Private Members

        // Empty until an ini file is read, so a save can create the first one.
        private Dictionary<string, string> fIniFileDictionary = new Dictionary<string, string>();
        private string fConfigFile;

        #endregion

        /// <summary>
        /// Builds the path from the executable's directory, e.g. C:\App\app.exe gives
        /// C:\App\config.ini.
        /// </summary>
        private void SetDefaultConfigFile()
        {
            string path = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
            fConfigFile = string.Format("{0}\\{1}", path, "config.ini");
        }

        #region Constructors

        /// <summary>
        /// Takes the first argument whose text before the first '=' is exactly
        /// DefaultConfigSettings, e.g. DefaultConfigSettings=D:\cfg.ini selects D:\cfg.ini;
        /// keyValue[1] holds only the text up to any second '='.
        /// </summary>
        public CustomizedApplicationSettingsProvider()
            : base()
        {
            string configFile = ""; // configFile is the path to the default ini configuration file.
            string[] args = Environment.GetCommandLineArgs();
            foreach (string data in args)
            {
                string[] keyValue = data.Split('=');
                if (keyValue.Length > 1 && keyValue[0].Equals("DefaultConfigSettings"))
                {
                    configFile = keyValue[1];
                    break;
                }
            }

            // No matching argument, or one with nothing after '=' (which splits into a name and an
            // empty string), leaves configFile empty and selects the default.
            if (configFile == string.Empty)
            {
                SetDefaultConfigFile();
            }
            else
            {
                fConfigFile = configFile;

                // The default path itself is never checked here: loading treats a missing file as
                // empty and saving creates it.
                try
                {
                    // If any problems occur with the config settings file setting, use the default config setting file.
                    if (!File.Exists(fConfigFile))
                    {
                        SetDefaultConfigFile();
                    }
                }
                catch
                {
                    SetDefaultConfigFile();
                }
            }
        }

        #endregion

        #region SettingsProvider Members

        /// <summary>
        /// Always reports the WinForms product name, and the setter discards assignments.
        /// </summary>
        public override string ApplicationName
        {
            get
            {
                return Application.ProductName;
            }
            set
            {
            }
        }


        /// <summary>
        /// Rereads the file on each call and replaces the dictionary. If reading throws, the
        /// warning is logged and the dictionary keeps its earlier contents, because the assignment
        /// happens only after ReadIniFileValues returns.
        /// </summary>
        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context,
                                                                       SettingsPropertyCollection collection)
        {
            if(File.Exists(fConfigFile))
            {
                StreamReader sr = null;
                try
                {
                    sr = new StreamReader(fConfigFile);
                    fIniFileDictionary = FileUtils.ReadIniFileValues(sr);
                }
                catch (Exception ex)
                {
                    DebugOut.WriteToLog(System.Diagnostics.TraceLevel.Warning, "Error reading settings to the ini.config file. Details: " + ex.Message, this);
                }
                finally
                {
                    if (sr != null)
                    {
                        sr.Close();
                    }
                }
            }
            
            SettingsPropertyValueCollection values = new SettingsPropertyValueCollection();
            // Each requested property gets a clean value; a name not found in the dictionary gets
            // a null serialized value to mark it as not stored.
            foreach (SettingsProperty setting in collection)
            {
                SettingsPropertyValue value = new SettingsPropertyValue(setting);
                value.IsDirty = false;

                // A null dictionary from the reader is treated the same as one with no keys.
                if (fIniFileDictionary != null && fIniFileDictionary.ContainsKey(setting.Name))
                    value.SerializedValue = fIniFileDictionary[setting.Name];
                else
                    value.SerializedValue = null;

                values.Add(value);
            }
            return values;
        }

        /// <summary>
        /// Copies each serialized value into the dictionary, then truncates the file and writes
        /// every entry as key=value in the dictionary's enumeration order. A non-string serialized
        /// value fails the cast and is rethrown as ConfigurationErrorsException. A null one is
        /// stored and written as an empty value, e.g. Theme=. Write errors reach the caller; the
        /// finally only closes the writer.
        /// </summary>
        public override void SetPropertyValues(SettingsContext context,
                                               SettingsPropertyValueCollection collection)
        {
            foreach (SettingsPropertyValue propVal in collection)
            {
                try
                {
                    fIniFileDictionary[propVal.Name] = (string)propVal.SerializedValue;
                }
                catch (Exception ex)
                {
                    throw new ConfigurationErrorsException("Key not found!", ex);
                }
            }
            StreamWriter sw = null;
            try
            {
                sw = new StreamWriter(this.fConfigFile);
                foreach (KeyValuePair<string, string> kvp in fIniFileDictionary)
                {
                    sw.WriteLine("{0}={1}", kvp.Key, kvp.Value);
                }
            }
            finally
            {
                if (sw != null)
                {
                    sw.Close();
                }
            }
        }

        /// <summary>
        /// The provider registers under ApplicationName rather than the name passed in.
        /// </summary>
        public override void Initialize(string name, NameValueCollection config)
        {
            base.Initialize(this.ApplicationName, config);
        }

        #endregion
    }
}
