#pragma warning disable 1591

namespace QuabeLor.SIGE3.POS.App.APICarregamento {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WSBase))]
    [System.Web.Services.WebServiceBindingAttribute(Name="Service1Soap", Namespace="http://tempuri.org/")]
    public class Service1 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback AskRechargeOperationCompleted;
        
        private System.Threading.SendOrPostCallback TransferInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback setRechargeOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public Service1() {
            this.Url = global::QuabeLor.SIGE3.POS.App.Properties.Settings.Default.POS_APICarregamento_Service1;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event AskRechargeCompletedEventHandler AskRechargeCompleted;
        
        public event TransferInfoCompletedEventHandler TransferInfoCompleted;
        
        public event setRechargeCompletedEventHandler setRechargeCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AskRecharge", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ResultOfInt64 AskRecharge(int valor, long processo, int tipoutilizador, string Identificador, string telemovel) {
            object[] results = this.Invoke("AskRecharge", new object[] {
                        valor,
                        processo,
                        tipoutilizador,
                        Identificador,
                        telemovel});
            return ((ResultOfInt64)(results[0]));
        }
        
        public void AskRechargeAsync(int valor, long processo, int tipoutilizador, string Identificador, string telemovel) {
            this.AskRechargeAsync(valor, processo, tipoutilizador, Identificador, telemovel, null);
        }
        
        public void AskRechargeAsync(int valor, long processo, int tipoutilizador, string Identificador, string telemovel, object userState) {
            if ((this.AskRechargeOperationCompleted == null)) {
                this.AskRechargeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAskRechargeOperationCompleted);
            }
            this.InvokeAsync("AskRecharge", new object[] {
                        valor,
                        processo,
                        tipoutilizador,
                        Identificador,
                        telemovel}, this.AskRechargeOperationCompleted, userState);
        }
        
        private void OnAskRechargeOperationCompleted(object arg) {
            if ((this.AskRechargeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AskRechargeCompleted(this, new AskRechargeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/TransferInfo", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Result TransferInfo(WSPlanoCC plano) {
            object[] results = this.Invoke("TransferInfo", new object[] {
                        plano});
            return ((Result)(results[0]));
        }
        
        public void TransferInfoAsync(WSPlanoCC plano) {
            this.TransferInfoAsync(plano, null);
        }
        
        public void TransferInfoAsync(WSPlanoCC plano, object userState) {
            if ((this.TransferInfoOperationCompleted == null)) {
                this.TransferInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTransferInfoOperationCompleted);
            }
            this.InvokeAsync("TransferInfo", new object[] {
                        plano}, this.TransferInfoOperationCompleted, userState);
        }
        
        private void OnTransferInfoOperationCompleted(object arg) {
            if ((this.TransferInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TransferInfoCompleted(this, new TransferInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/setRecharge", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int setRecharge(int valor, long processo, int tipoutilizador, string transactionid, string modocarregamento) {
            object[] results = this.Invoke("setRecharge", new object[] {
                        valor,
                        processo,
                        tipoutilizador,
                        transactionid,
                        modocarregamento});
            return ((int)(results[0]));
        }
        
        public void setRechargeAsync(int valor, long processo, int tipoutilizador, string transactionid, string modocarregamento) {
            this.setRechargeAsync(valor, processo, tipoutilizador, transactionid, modocarregamento, null);
        }
        
        public void setRechargeAsync(int valor, long processo, int tipoutilizador, string transactionid, string modocarregamento, object userState) {
            if ((this.setRechargeOperationCompleted == null)) {
                this.setRechargeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetRechargeOperationCompleted);
            }
            this.InvokeAsync("setRecharge", new object[] {
                        valor,
                        processo,
                        tipoutilizador,
                        transactionid,
                        modocarregamento}, this.setRechargeOperationCompleted, userState);
        }
        
        private void OnsetRechargeOperationCompleted(object arg) {
            if ((this.setRechargeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setRechargeCompleted(this, new setRechargeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class ResultOfInt64 {
        
        private long valueField;
        
        private bool okField;
        
        private string messageField;
        
        public long Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        public bool Ok {
            get {
                return this.okField;
            }
            set {
                this.okField = value;
            }
        }
        
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class Result {
        
        private bool okField;
        
        private string messageField;
        
        private bool cancelField;
        
        private object dadosField;
        
        public bool Ok {
            get {
                return this.okField;
            }
            set {
                this.okField = value;
            }
        }
        
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        public bool Cancel {
            get {
                return this.cancelField;
            }
            set {
                this.cancelField = value;
            }
        }
        
        public object Dados {
            get {
                return this.dadosField;
            }
            set {
                this.dadosField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EntityWrapperOfPlanoCC))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WSPlanoCC))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public abstract class WSBase {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WSPlanoCC))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class EntityWrapperOfPlanoCC : WSBase {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class WSPlanoCC : EntityWrapperOfPlanoCC {
        
        private long idField;
        
        private long refPlanoField;
        
        private long refDocumentoField;
        
        private long refFechoCaixaField;
        
        private System.DateTime dataField;
        
        private string descricaoField;
        
        private bool igonarField;
        
        private bool isSaldoInicialField;
        
        private int mesField;
        
        private long pcField;
        
        private long uSRField;
        
        private decimal valorField;
        
        private System.DateTime uPDField;
        
        public long ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public long refPlano {
            get {
                return this.refPlanoField;
            }
            set {
                this.refPlanoField = value;
            }
        }
        
        public long refDocumento {
            get {
                return this.refDocumentoField;
            }
            set {
                this.refDocumentoField = value;
            }
        }
        
        public long refFechoCaixa {
            get {
                return this.refFechoCaixaField;
            }
            set {
                this.refFechoCaixaField = value;
            }
        }
        
        public System.DateTime Data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
        
        public string Descricao {
            get {
                return this.descricaoField;
            }
            set {
                this.descricaoField = value;
            }
        }
        
        public bool Igonar {
            get {
                return this.igonarField;
            }
            set {
                this.igonarField = value;
            }
        }
        
        public bool IsSaldoInicial {
            get {
                return this.isSaldoInicialField;
            }
            set {
                this.isSaldoInicialField = value;
            }
        }
        
        public int Mes {
            get {
                return this.mesField;
            }
            set {
                this.mesField = value;
            }
        }
        
        public long PC {
            get {
                return this.pcField;
            }
            set {
                this.pcField = value;
            }
        }
        
        public long USR {
            get {
                return this.uSRField;
            }
            set {
                this.uSRField = value;
            }
        }
        
        public decimal Valor {
            get {
                return this.valorField;
            }
            set {
                this.valorField = value;
            }
        }
        
        public System.DateTime UPD {
            get {
                return this.uPDField;
            }
            set {
                this.uPDField = value;
            }
        }
    }
}

#pragma warning restore 1591
