/*
 * Holds the state of one login: account, password, auto-login flag, response message, numeric
 * state, googlecode, email_verify and token. Every property is a virtual wrapper over a private
 * backing field that starts empty, false or zero, so subclasses can override it. Json.NET skips
 * the first six properties through JsonIgnore. Serializing an instance therefore emits only
 * email_verify and token, and deserializing fills only those two.
 */
using Newtonsoft.Json;

namespace BrabeLia
{
    public class LoginInfo
    {
        string _account = string.Empty;
        [JsonIgnore]
        public  virtual string account
        {
            get
            {
                return _account;
            }
            set
            {
                _account = value;
            }
        }
        bool _autoLogin = false;
        [JsonIgnore]
        public virtual bool autoLogin
        {
            get
            {
                return _autoLogin;
            }
            set
            {
                _autoLogin = value;
            }
        }
        
        string _password = string.Empty;
        [JsonIgnore]
        public virtual string password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
            }
        }
        string _resMessage = string.Empty;
        [JsonIgnore]
        public virtual string resMessage
        {
            get
            {
                return _resMessage;
            }
            set
            {
                _resMessage = value;
            }
        }

        /// <summary>
        /// Stays 0 until a caller assigns a value.
        /// </summary>
        int _loginState  = 0;
        [JsonIgnore]
        public virtual int loginState
        {
            get
            {
                return _loginState;
            }
            set
            {
                _loginState = value;
            }
        }

        string _googlecode = string.Empty;
        [JsonIgnore]
        public virtual string googlecode
        {
            get
            {
                return _googlecode;
            }
            set
            {
                _googlecode = value;
            }
        }

        string _email_verify = string.Empty;
        /// <summary>
        /// Without JsonIgnore, a JSON field named email_verify is mapped onto this property during
        /// deserialization.
        /// </summary>
        public virtual string email_verify
        {
            get
            {
                return _email_verify;
            }
            set
            {
                _email_verify = value;
            }
        }

        string _token = string.Empty;
        /// <summary>
        /// Like email_verify, token is read from and written to JSON under its own name.
        /// </summary>
        public virtual string token
        {
            get
            {
                return _token;
            }
            set
            {
                _token = value;
            }
        }
        
    }
}
