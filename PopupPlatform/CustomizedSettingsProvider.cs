/*
 * Persists user-scoped settings for the current user in the folder from
 * CommonUtils.GetApplicationDataFolder. Most values go to user.config as XML, one element per
 * setting under a root named after the product. The names listed in fEncryptedValueNames (UserName
 * and Password) go instead to user.ext.config, as key=value lines written through a Rijndael
 * CryptoStream. SetPropertyValues splits the values between the two files and rewrites both.
 * GetPropertyValues reads the XML first and then the encrypted file, matching values by name.
 * Reading and writing both derive key and IV from GetEncryptionKeyBytes, so the two sides produce
 * identical bytes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace PopupPlatform
{
    class CustomizedSettingsProvider : SettingsProvider
    {
        #region Private Members

        private string fSettingsFilePath;
        private string fEncryptedSettingsFilePath;
        /// <summary>
        /// Names whose values go to the encrypted file; only key membership is consulted, and the
        /// bool is not read.
        /// </summary>
        private Dictionary<string, bool> fEncryptedValueNames;

        #endregion

        #region Constructors

        public CustomizedSettingsProvider()
            : base()
        {
            fEncryptedValueNames = new Dictionary<string, bool>();
            fEncryptedValueNames.Add("UserName", true);
            fEncryptedValueNames.Add("Password", true);

            fSettingsFilePath = GetSettingsFilePath();
            fEncryptedSettingsFilePath = GetEncryptedSettingsFilePath();

            int pos = fSettingsFilePath.Trim().LastIndexOf("\\");
            string path = fSettingsFilePath.Trim().Substring(0, pos);

            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        #endregion

        /// <summary>
        /// Matches UserScopedSettingAttribute by exact type. Properties without it, such as
        /// application-scoped ones, are neither saved nor loaded by this provider.
        /// </summary>
        private bool IsUserScoped(SettingsProperty prop)
        {
            foreach (DictionaryEntry entry in prop.Attributes)
            {
                Attribute attribute = (Attribute)entry.Value;
                if (attribute.GetType() == typeof(UserScopedSettingAttribute))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Both files share the application data folder and differ only in file name.
        /// </summary>
        private string GetSettingsFilePath()
        {
            string userPath = CommonUtils.GetApplicationDataFolder();
            userPath = userPath + Path.DirectorySeparatorChar + "user.config";
            return userPath;
        }

        private string GetEncryptedSettingsFilePath()
        {
            string userPath = CommonUtils.GetApplicationDataFolder();
            userPath = userPath + Path.DirectorySeparatorChar + "user.ext.config";
            return userPath;
        }

        /// <summary>
        /// Builds a fresh PasswordDeriveBytes on each call, from fixed text, an ASCII salt, SHA1
        /// and 3 iterations. Each new instance restarts its byte sequence. Callers take the key
        /// bytes first and the IV bytes next, so the reader and the writer get identical key and IV
        /// only while both request the same sizes in that same order.
        /// </summary>
        private PasswordDeriveBytes GetEncryptionKeyBytes()
        {
            byte[] saltValueBytes = Encoding.ASCII.GetBytes("SALT_PLACEHOLDER");
            PasswordDeriveBytes keyBytes = new PasswordDeriveBytes("PASSPHRASE_PLACEHOLDER", saltValueBytes, "SHA1", 3);
            return keyBytes;
        }

        /// <summary>
        /// Returns an empty dictionary when the encrypted file cannot be opened, as on first run.
        /// Once the file is open, decryption or parse errors propagate after the streams are
        /// closed; GetPropertyValues catches them and logs a warning.
        /// </summary>
        private Dictionary<string, string> GetEncryptedValues()
        {
            FileStream fs;
            Dictionary<string, string> results = null;

            try
            {
                fs = new FileStream(this.fEncryptedSettingsFilePath, FileMode.Open, FileAccess.Read);
            }
            catch
            {
                return new Dictionary<string, string>();
            }
            CryptoStream cs = null;
            try
            {
                SymmetricAlgorithm algorithm = new RijndaelManaged();

                PasswordDeriveBytes keyBytes = GetEncryptionKeyBytes();

                // With the RijndaelManaged defaults this takes 256/8 = 32 key bytes and then 128/8
                // = 16 IV bytes.
                algorithm.Key = keyBytes.GetBytes(algorithm.KeySize / 8);
                algorithm.IV = keyBytes.GetBytes(algorithm.BlockSize / 8);
                // Must match the padding set in WriteEncryptedValues, or the final block will not
                // decrypt.
                algorithm.Padding = PaddingMode.ISO10126;

                ICryptoTransform decryptor = algorithm.CreateDecryptor();

                cs = new CryptoStream(fs, decryptor, CryptoStreamMode.Read);

                StreamReader sr = new StreamReader(cs);
                results = FileUtils.ReadIniFileValues(sr);
            }
            finally
            {
                if (cs != null)
                {
                    cs.Close();
                }
                fs.Close();
            }
            return results;
        }

        /// <summary>
        /// FileMode.Create truncates the file, so it ends up holding only the values passed in. An
        /// empty dictionary still produces a file containing one padded block.
        /// </summary>
        private void WriteEncryptedValues(Dictionary<string,string> values)
        {
            FileStream fs = new FileStream(this.fEncryptedSettingsFilePath, FileMode.Create, FileAccess.Write);
            StreamWriter sw = null;
            CryptoStream cs = null;
            try
            {
                //Encrypt the values.
                SymmetricAlgorithm algorithm = new RijndaelManaged();

                PasswordDeriveBytes keyBytes = GetEncryptionKeyBytes();

                algorithm.Key = keyBytes.GetBytes(algorithm.KeySize / 8);
                algorithm.IV = keyBytes.GetBytes(algorithm.BlockSize / 8);
                algorithm.Padding = PaddingMode.ISO10126;

                ICryptoTransform encryptor = algorithm.CreateEncryptor();

                cs = new CryptoStream(fs, encryptor, CryptoStreamMode.Write);
                sw = new StreamWriter(cs);

                foreach (KeyValuePair<string, string> kvp in values)
                {
                    sw.WriteLine("{0}={1}", kvp.Key, kvp.Value);
                }
                // Flushing the StreamWriter pushes its buffered text into the CryptoStream.
                // Closing the CryptoStream then encrypts and writes the final padded block.
                sw.Flush();
                cs.Flush();
            }
            finally
            {
                if (cs != null)
                {
                    cs.Close();
                }
                if (sw != null)
                {
                    sw.Close();
                }
                fs.Close();
            }
        }

        #region SettingsProvider Members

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

        public override void Initialize(string name, NameValueCollection col)
        {
            base.Initialize(this.ApplicationName, col);
        }
        

        /// <summary>
        /// Writes user.config as UTF-16 XML and then the encrypted file, keeping only user-scoped
        /// values with a non-null serialized value. For example, user-scoped UserName=bob and
        /// Theme=Dark yield &lt;Theme&gt;Dark&lt;/Theme&gt; in the XML, while UserName=bob goes to
        /// the encrypted file. The XML writer stays open until after WriteEncryptedValues returns.
        /// Any error is logged and not thrown to the caller.
        /// </summary>
        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection propvals)
        {
            XmlTextWriter xtw = null;
            try
            {
                Dictionary<string, string> encryptedValues = new Dictionary<string, string>();

                xtw = new XmlTextWriter(this.fSettingsFilePath, Encoding.Unicode);
                xtw.WriteStartDocument();
                xtw.WriteStartElement(Application.ProductName);

                xtw.WriteWhitespace("\r\n");
                bool encryptedValue;
                foreach (SettingsPropertyValue propval in propvals)
                {
                    //Only Store if its a UserScoped Section with a value
                    if (IsUserScoped(propval.Property) && propval.SerializedValue != null)
                    {
                        if(fEncryptedValueNames.TryGetValue(propval.Name, out encryptedValue))
                        {
                            encryptedValues.Add(propval.Name, propval.SerializedValue.ToString());
                        }
                        else
                        {
                            xtw.WriteStartElement(propval.Name);
                            xtw.WriteValue(propval.SerializedValue);
                            xtw.WriteEndElement();
                            xtw.WriteWhitespace("\r\n");
                        }
                    }
                }

                xtw.WriteEndElement();
                xtw.WriteEndDocument();

                WriteEncryptedValues(encryptedValues);
            }
            catch (Exception ex)
            {
                DebugOut.WriteToLog(System.Diagnostics.TraceLevel.Error, "Error saving settings to the user.config file. Details: " + ex.Message, this);
            }
            finally
            {
                if (xtw != null)
                {
                    xtw.Close();
                }
            }
        }

        /// <summary>
        /// Every requested property starts as a clean null value, so names found in neither file
        /// stay null. A missing user.config returns these values at once, even if the encrypted
        /// file exists. A failure loading the XML is logged and leaves all values null.
        /// </summary>
        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context,
                                                                       SettingsPropertyCollection props)
        {
            SettingsPropertyValueCollection values = new SettingsPropertyValueCollection();

            foreach (SettingsProperty prop in props)  //Initialize Setting Values
            {
                SettingsPropertyValue spv = new SettingsPropertyValue(prop);
                spv.IsDirty = false;
                spv.SerializedValue = null;
                values.Add(spv);
            }

            if (!File.Exists(this.fSettingsFilePath))
                //At First Run no User Config File Exists
                return values;
            XmlDocument xdoc = null;
            try
            {
                xdoc = new XmlDocument();
                xdoc.Load(this.fSettingsFilePath);
                Dictionary<string, string> encryptedValues;
                try
                {
                    encryptedValues = GetEncryptedValues();
                }
                catch (Exception ex)
                {
                    // A damaged file loses only the values kept in it; the plain settings still load.
                    DebugOut.WriteToLog(System.Diagnostics.TraceLevel.Warning, "Error reading settings from user.ext.config file. Details: " + ex.Message, this);
                    encryptedValues = new Dictionary<string, string>();
                }
                // Names not in fEncryptedValueNames take the inner text of the first element with
                // that tag anywhere in the document, e.g. <Theme>Dark</Theme> yields "Dark".
                foreach (SettingsPropertyValue pval in values)
                {
                    //Only Load if its a UserScoped Section
                    bool encryptedValue;
                    if (IsUserScoped(pval.Property))
                    {
                        // Load from in memory dictionary if this is an encrypted value (eg username/password)
                        if (fEncryptedValueNames.TryGetValue(pval.Name, out encryptedValue))
                        {
                            string val;
                            if (encryptedValues.TryGetValue(pval.Name, out val))
                            {
                                pval.SerializedValue = val;
                            }
                        }
                        else
                        {
                            // normal reading of the settings file
                            XmlNode node = xdoc.GetElementsByTagName(pval.Name).Item(0);
                            if (node != null)
                                pval.SerializedValue = node.InnerText;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DebugOut.WriteToLog(System.Diagnostics.TraceLevel.Warning, "Error reading settings from user.config file. Details: " + ex.Message, this);
            }
            finally
            {
                xdoc = null;
            }
            return values;
        }

        #endregion
    }
}
