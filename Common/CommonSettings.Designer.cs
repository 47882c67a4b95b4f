namespace Common {

    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
    public sealed class CommonSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static CommonSettings defaultInstance = ((CommonSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new CommonSettings())));
        
        public CommonSettings() {
        }
        
        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e) {
        }
        
        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
        }
        
        public static CommonSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SchemaIncludeHeader {
            get {
                return ((bool)(this["SchemaIncludeHeader"]));
            }
            set {
                this["SchemaIncludeHeader"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DataIncludeHeader {
            get {
                return ((bool)(this["DataIncludeHeader"]));
            }
            set {
                this["DataIncludeHeader"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SchemaTransaction {
            get {
                return ((bool)(this["SchemaTransaction"]));
            }
            set {
                this["SchemaTransaction"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DataTransaction {
            get {
                return ((bool)(this["DataTransaction"]));
            }
            set {
                this["DataTransaction"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SchemaIgnoreCaseSensitivity {
            get {
                return ((bool)(this["SchemaIgnoreCaseSensitivity"]));
            }
            set {
                this["SchemaIgnoreCaseSensitivity"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DataIgnoreCaseSensitivity {
            get {
                return ((bool)(this["DataIgnoreCaseSensitivity"]));
            }
            set {
                this["DataIgnoreCaseSensitivity"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SchemaTrimWhitespace {
            get {
                return ((bool)(this["SchemaTrimWhitespace"]));
            }
            set {
                this["SchemaTrimWhitespace"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DataTrimWhitespace {
            get {
                return ((bool)(this["DataTrimWhitespace"]));
            }
            set {
                this["DataTrimWhitespace"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SchemaIgnoreColumnOrder {
            get {
                return ((bool)(this["SchemaIgnoreColumnOrder"]));
            }
            set {
                this["SchemaIgnoreColumnOrder"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SchemaEmptyBodyStoredProcedures {
            get {
                return ((bool)(this["SchemaEmptyBodyStoredProcedures"]));
            }
            set {
                this["SchemaEmptyBodyStoredProcedures"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SchemaEmptyBodyFunctions {
            get {
                return ((bool)(this["SchemaEmptyBodyFunctions"]));
            }
            set {
                this["SchemaEmptyBodyFunctions"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SchemaEmptyBodyViews {
            get {
                return ((bool)(this["SchemaEmptyBodyViews"]));
            }
            set {
                this["SchemaEmptyBodyViews"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SchemaEmptybodyTriggers {
            get {
                return ((bool)(this["SchemaEmptybodyTriggers"]));
            }
            set {
                this["SchemaEmptybodyTriggers"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DataDisableForeignKeys {
            get {
                return ((bool)(this["DataDisableForeignKeys"]));
            }
            set {
                this["DataDisableForeignKeys"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DataForceForeignKeysCHECK {
            get {
                return ((bool)(this["DataForceForeignKeysCHECK"]));
            }
            set {
                this["DataForceForeignKeysCHECK"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("241, 212, 246")]
        public global::System.Drawing.Color DataColorSourceAdded {
            get {
                return ((global::System.Drawing.Color)(this["DataColorSourceAdded"]));
            }
            set {
                this["DataColorSourceAdded"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("246, 229, 249")]
        public global::System.Drawing.Color DataColorSourceModified {
            get {
                return ((global::System.Drawing.Color)(this["DataColorSourceModified"]));
            }
            set {
                this["DataColorSourceModified"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("239, 250, 248")]
        public global::System.Drawing.Color DataColorTargetModified {
            get {
                return ((global::System.Drawing.Color)(this["DataColorTargetModified"]));
            }
            set {
                this["DataColorTargetModified"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("225, 250, 244")]
        public global::System.Drawing.Color DataColorTargetAdded {
            get {
                return ((global::System.Drawing.Color)(this["DataColorTargetAdded"]));
            }
            set {
                this["DataColorTargetAdded"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SchemaCompareHashCode {
            get {
                return ((bool)(this["SchemaCompareHashCode"]));
            }
            set {
                this["SchemaCompareHashCode"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DataCompareHashCode {
            get {
                return ((bool)(this["DataCompareHashCode"]));
            }
            set {
                this["DataCompareHashCode"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SchemaIgnoreCollation {
            get {
                return ((bool)(this["SchemaIgnoreCollation"]));
            }
            set {
                this["SchemaIgnoreCollation"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SchemaIgnoreIdentity {
            get {
                return ((bool)(this["SchemaIgnoreIdentity"]));
            }
            set {
                this["SchemaIgnoreIdentity"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DataIgnoreGUID {
            get {
                return ((bool)(this["DataIgnoreGUID"]));
            }
            set {
                this["DataIgnoreGUID"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DataIgnoreBinary {
            get {
                return ((bool)(this["DataIgnoreBinary"]));
            }
            set {
                this["DataIgnoreBinary"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DataColorfullKeywords {
            get {
                return ((bool)(this["DataColorfullKeywords"]));
            }
            set {
                this["DataColorfullKeywords"] = value;
            }
        }
    }
}
