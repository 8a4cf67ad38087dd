#pragma warning disable 1591

namespace ZeusPOSDisplay {
    
    
    /// <summary>
    /// MainWindow
    /// </summary>
    public partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        
        
        #line 21 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Grid grdMainScreen;
        
        #line default
        #line hidden
        
        
        #line 33 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button btnStart;
        
        #line default
        #line hidden
        
        
        #line 40 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock txtStart;
        
        #line default
        #line hidden
        
        
        #line 63 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button btnSettings;
        
        #line default
        #line hidden
        
        
        #line 74 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock txtSettings;
        
        #line default
        #line hidden
        
        
        #line 80 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Grid grdSettings;
        
        #line default
        #line hidden
        
        
        #line 84 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock textblockDatabaseServerName;
        
        #line default
        #line hidden
        
        
        #line 88 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBox txtServerName;
        
        #line default
        #line hidden
        
        
        #line 95 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock textblockDatabasePath;
        
        #line default
        #line hidden
        
        
        #line 99 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBox txtDatabasePath;
        
        #line default
        #line hidden
        
        
        #line 106 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button btnTestServer;
        
        #line default
        #line hidden
        
        
        #line 141 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock textblockTestServer;
        
        #line default
        #line hidden
        
        
        #line 142 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock textblockTestServerMsg;
        
        #line default
        #line hidden
        
        
        #line 154 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.GroupBox groupSettings;
        
        #line default
        #line hidden
        
        
        #line 162 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.ComboBox cmbFonts;
        
        #line default
        #line hidden
        
        
        #line 201 "..\..\MainWindow.xaml"
        internal Xceed.Wpf.Toolkit.IntegerUpDown fontSize;
        
        #line default
        #line hidden
        
        
        #line 214 "..\..\MainWindow.xaml"
        internal Xceed.Wpf.Toolkit.IntegerUpDown updownLayout;
        
        #line default
        #line hidden
        
        
        #line 605 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock textBlockDisplay;
        
        #line default
        #line hidden
        
        
        #line 609 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.ComboBox cmbAuxDisplay;
        
        #line default
        #line hidden
        
        
        #line 617 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.StackPanel panelTicketDisplay;
        
        #line default
        #line hidden
        
        
        #line 620 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button btnSave;
        
        #line default
        #line hidden
        
        
        #line 632 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock textblockSave;
        
        #line default
        #line hidden
        
        
        #line 638 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button btnExit;
        
        #line default
        #line hidden
        
        
        #line 641 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock textblockCancel;
        
        #line default
        #line hidden
        
        
        #line 647 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Image logoImg;
        
        #line default
        #line hidden
        
        
        #line 649 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button btnClose;
        
        #line default
        #line hidden
        
        
        #line 650 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock textblockClose;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/ZeusPOSDisplay;component/mainwindow.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\MainWindow.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.Loaded += new System.Windows.RoutedEventHandler(this.Window_Loaded);
            
            #line 8 "..\..\MainWindow.xaml"
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Window_Closing);
            
            #line default
            #line hidden
            return;
            case 2:
            this.grdMainScreen = ((System.Windows.Controls.Grid)(target));
            return;
            case 3:
            this.btnStart = ((System.Windows.Controls.Button)(target));
            
            #line 36 "..\..\MainWindow.xaml"
            this.btnStart.Click += new System.Windows.RoutedEventHandler(this.btnStart_Click);
            
            #line default
            #line hidden
            return;
            case 4:
            this.txtStart = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 5:
            this.btnSettings = ((System.Windows.Controls.Button)(target));
            
            #line 65 "..\..\MainWindow.xaml"
            this.btnSettings.Click += new System.Windows.RoutedEventHandler(this.btnSettings_Click);
            
            #line default
            #line hidden
            return;
            case 6:
            this.txtSettings = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 7:
            this.grdSettings = ((System.Windows.Controls.Grid)(target));
            return;
            case 8:
            this.textblockDatabaseServerName = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 9:
            this.txtServerName = ((System.Windows.Controls.TextBox)(target));
            return;
            case 10:
            this.textblockDatabasePath = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 11:
            this.txtDatabasePath = ((System.Windows.Controls.TextBox)(target));
            return;
            case 12:
            this.btnTestServer = ((System.Windows.Controls.Button)(target));
            
            #line 112 "..\..\MainWindow.xaml"
            this.btnTestServer.Click += new System.Windows.RoutedEventHandler(this.btnTestServer_Click);
            
            #line default
            #line hidden
            return;
            case 13:
            this.textblockTestServer = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 14:
            this.textblockTestServerMsg = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 15:
            this.groupSettings = ((System.Windows.Controls.GroupBox)(target));
            
            #line 156 "..\..\MainWindow.xaml"
            this.groupSettings.MouseRightButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.groupSettings_MouseRightButtonDown);
            
            #line default
            #line hidden
            return;
            case 16:
            this.cmbFonts = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 17:
            this.fontSize = ((Xceed.Wpf.Toolkit.IntegerUpDown)(target));
            return;
            case 18:
            this.updownLayout = ((Xceed.Wpf.Toolkit.IntegerUpDown)(target));
            return;
            case 19:
            this.textBlockDisplay = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 20:
            this.cmbAuxDisplay = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 21:
            this.panelTicketDisplay = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 22:
            this.btnSave = ((System.Windows.Controls.Button)(target));
            
            #line 624 "..\..\MainWindow.xaml"
            this.btnSave.Click += new System.Windows.RoutedEventHandler(this.btnSave_Click);
            
            #line default
            #line hidden
            return;
            case 23:
            this.textblockSave = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 24:
            this.btnExit = ((System.Windows.Controls.Button)(target));
            
            #line 638 "..\..\MainWindow.xaml"
            this.btnExit.Click += new System.Windows.RoutedEventHandler(this.btnExit_Click);
            
            #line default
            #line hidden
            return;
            case 25:
            this.textblockCancel = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 26:
            this.logoImg = ((System.Windows.Controls.Image)(target));
            return;
            case 27:
            this.btnClose = ((System.Windows.Controls.Button)(target));
            
            #line 649 "..\..\MainWindow.xaml"
            this.btnClose.Click += new System.Windows.RoutedEventHandler(this.btnClose_Click);
            
            #line default
            #line hidden
            return;
            case 28:
            this.textblockClose = ((System.Windows.Controls.TextBlock)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
