using System;
using System.ComponentModel;

namespace VALNOTRA.BaiduApiRank.BaiduRankService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://api.baidu.com/valnotra/common/v2")]
    public class AuthHeader : object, System.ComponentModel.INotifyPropertyChanged
    {
        private string usernameField;

        private string passwordField;

        private string tokenField;

        private string targetField;

        private string accessTokenField;

        private int account_typeField;

        private bool account_typeFieldSpecified;

        private string actionField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string username
        {
            get
            {
                return this.usernameField;
            }
            set
            {
                this.usernameField = value;
                this.RaisePropertyChanged("username");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string password
        {
            get
            {
                return this.passwordField;
            }
            set
            {
                this.passwordField = value;
                this.RaisePropertyChanged("password");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string token
        {
            get
            {
                return this.tokenField;
            }
            set
            {
                this.tokenField = value;
                this.RaisePropertyChanged("token");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public string target
        {
            get
            {
                return this.targetField;
            }
            set
            {
                this.targetField = value;
                this.RaisePropertyChanged("target");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public string accessToken
        {
            get
            {
                return this.accessTokenField;
            }
            set
            {
                this.accessTokenField = value;
                this.RaisePropertyChanged("accessToken");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public int account_type
        {
            get
            {
                return this.account_typeField;
            }
            set
            {
                this.account_typeField = value;
                this.RaisePropertyChanged("account_type");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool account_typeSpecified
        {
            get
            {
                return this.account_typeFieldSpecified;
            }
            set
            {
                this.account_typeFieldSpecified = value;
                this.RaisePropertyChanged("account_typeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public string action
        {
            get
            {
                return this.actionField;
            }
            set
            {
                this.actionField = value;
                this.RaisePropertyChanged("action");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
