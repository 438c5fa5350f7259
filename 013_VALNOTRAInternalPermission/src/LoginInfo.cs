/*
 * Keeps the login form's user name, password and two check-box choices in a small binary file
 * beside the executable. The shared instance is built lazily from that file on first use and
 * written back by Save. Every stored byte passes through StreamHelper, which swaps its high and
 * low four bits in both directions. The file layout is four Int32 version parts, then a UInt16
 * length and UTF-8 bytes for the user name, the same pair for the password, and one flag byte. The
 * SavePassword and AutoLogin setters keep each other consistent, and each setter raises
 * PropertyChanged only on a real change.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;

namespace VALNOTRA.Internal.Permission
{
    public class LoginInfo : INotifyPropertyChanged
    {
        private const string LoginInfoFileName = "ping.dat";
        /// <summary>
        /// Written into every saved file and required when loading; a file holding any other
        /// version is ignored and defaults are used.
        /// </summary>
        private const string Version = "0.0.0.0";

        private static LoginInfo _default;
        public static LoginInfo Default
        {
            get
            {
                // The first check skips the lock once an instance exists, and the second check
                // inside the lock stops two racing threads from both loading the file.
                if (_default == null)
                {
                    lock (typeof(LoginInfo))
                    {
                        if (_default == null)
                        {
                            string filePath = Path.Combine(Application.StartupPath, LoginInfoFileName);
                            if (File.Exists(filePath))
                            {
                                try
                                {
                                    // FileShare.None makes Open throw if another handle has the
                                    // file open; the catch below then falls back to defaults.
                                    using (FileStream fs = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.None))
                                    {
                                        Version version = StreamHelper.ReadVersion(fs);
                                        // ReadVersion always returns an object, so the match
                                        // against Version is what decides whether the rest of the
                                        // file is read.
                                        if (version != null && version == new Version(Version))
                                        {
                                            LoginInfo info = new LoginInfo();
                                            // A two-byte length is read in machine byte order and
                                            // then that many UTF-8 bytes. For example, a name
                                            // "abc" is stored as the length bytes 3 and 0 followed
                                            // by three bytes.
                                            info.UserName = Encoding.UTF8.GetString(StreamHelper.ReadBytes(fs, BitConverter.ToUInt16(StreamHelper.ReadBytes(fs, 2), 0)));
                                            info.Password = Encoding.UTF8.GetString(StreamHelper.ReadBytes(fs, BitConverter.ToUInt16(StreamHelper.ReadBytes(fs, 2), 0)));
                                            int flags = fs.ReadByte();
                                            // Bit 1 restores SavePassword and bit 2 restores
                                            // AutoLogin, so a flag byte of 3 sets both.
                                            // AutoLogin's setter would turn SavePassword on even
                                            // if bit 1 were clear.
                                            info.SavePassword = (flags & 1) > 0;
                                            info.AutoLogin = (flags & 2) > 0;
                                            _default = info;
                                            // The Password setter turns null into an empty string,
                                            // so an unsaved password reads back as "".
                                            if (!info.SavePassword) info.Password = null;
                                        }
                                        else
                                            _default = new LoginInfo();
                                    }
                                }
                                catch { _default = new LoginInfo(); }
                            }
                            else
                                _default = new LoginInfo();
                        }
                    }
                }
                return _default;
            }
        }

        /// <summary>
        /// Private so instances come only from Default; every field starts empty or false so a
        /// missing or unreadable file gives a blank form.
        /// </summary>
        private LoginInfo()
        {
            _userName = string.Empty;
            _password = string.Empty;         
            _savePassword = false;
            _autoLogin = false;
        }

        public void Save()
        {
            string filePath = Path.Combine(Application.StartupPath, LoginInfoFileName);
            // FileMode.Create truncates an existing file, so each Save rewrites it completely.
            using (FileStream fs = File.Open(filePath, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                Version version = new Version(Version);               
                StreamHelper.WriteVersion(fs, version);
                byte[] userNameBytes = Encoding.UTF8.GetBytes(this.UserName);
                // When SavePassword is off, a zero-length password is written instead of the real
                // one.
                byte[] passwordBytes = Encoding.UTF8.GetBytes(this.SavePassword ? this.Password : string.Empty);
                // The length is cast to ushort, so the two-byte prefix can hold lengths up to
                // 65535.
                StreamHelper.WriteBytes(fs, BitConverter.GetBytes((ushort)userNameBytes.Length));
                StreamHelper.WriteBytes(fs, userNameBytes);
                StreamHelper.WriteBytes(fs, BitConverter.GetBytes((ushort)passwordBytes.Length));
                StreamHelper.WriteBytes(fs, passwordBytes);
                fs.WriteByte((byte)((this.SavePassword ? 1 : 0) | (this.AutoLogin ? 2 : 0)));             
            }
        }

        private string _userName;
        public string UserName
        {
            get { return _userName; }
            set
            {
                // Null is stored as an empty string, so the getter never returns null and Save can
                // encode it directly.
                string s = value ?? string.Empty;
                if (_userName != s)
                {
                    _userName = s;
                    OnPropertyChanged(new PropertyChangedEventArgs("UserName"));
                }
            }
        }

        private string _password;
        public string Password
        {
            get { return _password; }
            set
            {
                string s = value ?? string.Empty;
                if (_password != s)
                {
                    _password = s;
                    OnPropertyChanged(new PropertyChangedEventArgs("Password"));
                }
            }
        }

        private bool _savePassword;
        public bool SavePassword
        {
            get { return _savePassword; }
            set
            {
                if (_savePassword != value)
                {
                    _savePassword = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("SavePassword"));
                    // Clearing SavePassword also clears AutoLogin, because automatic login needs
                    // the stored password.
                    if (!_savePassword)
                        AutoLogin = false;
                }
            }
        }

        private bool _autoLogin;
        public bool AutoLogin
        {
            get { return _autoLogin; }
            set
            {
                if (_autoLogin != value)
                {
                    // Turning AutoLogin on first forces SavePassword on, so SavePassword's change
                    // event fires before AutoLogin's.
                    if (value)
                        SavePassword = true;
                    _autoLogin = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("AutoLogin"));
                }
            }
        }

        #region Simplely Streaming...
        private static class StreamHelper
        {
            public static void WriteBytes(Stream stream, byte[] buffer)
            {
                WriteBytes(stream, buffer, 0, buffer.Length);
            }

            public static void WriteBytes(Stream stream, byte[] buffer, int offset, int length)
            {
                for (int i = offset; i < length; i++)
                    stream.WriteByte(ConvertByte(buffer[i]));
            }

            private static byte ConvertByte(byte b)
            {
                // Swaps the two four-bit halves, so 0x4A becomes 0xA4. Applying it twice gives the
                // original byte back, which is why reading and writing share it.
                return (byte)((b >> 4) | ((b << 4) & 0xF0));
            }

            public static byte[] ReadBytes(Stream stream, int length)
            {
                byte[] buffer = new byte[length];
                for (int i = 0; i < length; i++)
                    buffer[i] = ConvertByte((byte)stream.ReadByte());
                return buffer;
            }

            public static void WriteInt32(Stream stream, int value)
            {
                WriteBytes(stream, BitConverter.GetBytes(value));
            }

            public static int ReadInt32(Stream stream)
            {
                // Decoded in machine byte order, matching WriteInt32's use of
                // BitConverter.GetBytes.
                return BitConverter.ToInt32(ReadBytes(stream, 4), 0);
            }

            public static void WriteVersion(Stream stream, Version version)
            {
                // The Version constant is parsed with four parts, so Build and Revision are 0 here
                // rather than the -1 of an unset part.
                WriteInt32(stream, version.Major);
                WriteInt32(stream, version.Minor);
                WriteInt32(stream, version.Build);
                WriteInt32(stream, version.Revision);
            }

            public static Version ReadVersion(Stream stream)
            {
                int major = ReadInt32(stream);
                int minor = ReadInt32(stream);
                int build = ReadInt32(stream);
                int revision = ReadInt32(stream);
                // Negative parts make the Version constructor throw, which Default's catch turns
                // into a default instance.
                return new Version(major, minor, build, revision);
            }
        }
        #endregion

        #region INotifyPropertyChanged Members
        /// <summary>
        /// Static, so one lock object guards subscription changes for all instances.
        /// </summary>
        private static readonly object EventPropertyChanged = new object();
        private PropertyChangedEventHandler _handlerPropertyChanged;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                lock (EventPropertyChanged) { _handlerPropertyChanged += value; }
            }
            remove
            {
                lock (EventPropertyChanged) { _handlerPropertyChanged -= value; }
            }
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Copying the delegate first means an unsubscribe between the null check and the call
            // cannot leave a null handler being invoked.
            PropertyChangedEventHandler h = _handlerPropertyChanged;
            if (null != h)
                h(this, e);
        }
        #endregion
    }
}
