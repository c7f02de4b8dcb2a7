/*
 * Shows and saves the calculator's preferences. The constructor reads a PreferenceData object from
 * a file in the user's application data folder using SoapFormatter, or builds defaults if that
 * fails, and InitializeData copies it into the tabbed controls. The read-only properties return
 * the stored values, not what the controls currently show. Clicking OK runs okButton_Click, which
 * reads every control back into the same PreferenceData, rewrites the file and raises Changed.
 * While the dialog is open, the key dropdowns' SelectedIndexChanged handlers all call
 * NewKeySelected, which stops one key from being bound to two actions.
 */
namespace Velrozo.Calq
{
	using System;
	using System.Collections;
	using System.Drawing;
    using System.Windows.Forms;
    using System.Collections.Specialized;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Soap;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;

	/// <summary>
	/// Summary description for PreferencesDialog.
	/// </summary>
	public class PreferencesDialog : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox showTaskbarIconCheckbox;
        private System.Windows.Forms.CheckBox clearInputCheckbox;
        private System.Windows.Forms.TrackBar hideDelaySlider;
        private System.Windows.Forms.TrackBar transparencySlider;
        private System.Windows.Forms.RadioButton topLeftButton;
        private System.Windows.Forms.RadioButton topRightButton;
        private System.Windows.Forms.RadioButton bottomRightButton;
        private System.Windows.Forms.RadioButton bottomLeftButton;
        private System.Windows.Forms.RadioButton centerButton;
        private System.Windows.Forms.TabControl preferenceTab;
        private System.Windows.Forms.TabPage aboutTab;
        private System.Windows.Forms.TabPage displayTab;
        private System.Windows.Forms.TabPage standardCalculationTab;
        private System.Windows.Forms.LinkLabel mailLinkLabel;
        private System.Windows.Forms.LinkLabel webLinkLabel;
        private System.Windows.Forms.Label additionalInfoLabel;
        private System.Windows.Forms.Label infoLabel;
        private System.Windows.Forms.Label hideDelayForeverLabel;
        private System.Windows.Forms.Label hideDelayMediumLabel;
        private System.Windows.Forms.Label hideDelayShortLabel;
        private System.Windows.Forms.Label transparencyMediumLabel;
        private System.Windows.Forms.Label transparencyLowLabel;
        private System.Windows.Forms.Label transparencyHighLabel;
        private System.Windows.Forms.Label screenLocationLabel;
        private System.Windows.Forms.Label hideDelayLabel;
        private System.Windows.Forms.Label transparencyLabel;
        private System.Windows.Forms.PictureBox calqImage;
        private System.Windows.Forms.CheckBox shiftCheckbox;
        private System.Windows.Forms.CheckBox ctrlCheckbox;
        private System.Windows.Forms.ComboBox hotkeyDropdown;
        private System.Windows.Forms.Label activationKeyLabel;
        private System.Windows.Forms.CheckBox calculateImmediatelyCheckbox;
        private System.Windows.Forms.ComboBox fadeEffectDropdown;
        private System.Windows.Forms.Label deactivationEffectLabel;
        private System.Windows.Forms.TextBox stdCalcText10;
        private System.Windows.Forms.TextBox stdCalcText9;
        private System.Windows.Forms.TextBox stdCalcText8;
        private System.Windows.Forms.TextBox stdCalcText7;
        private System.Windows.Forms.TextBox stdCalcText6;
        private System.Windows.Forms.ComboBox stdCalcKey10;
        private System.Windows.Forms.ComboBox stdCalcKey9;
        private System.Windows.Forms.ComboBox stdCalcKey8;
        private System.Windows.Forms.ComboBox stdCalcKey7;
        private System.Windows.Forms.ComboBox stdCalcKey6;
        private System.Windows.Forms.TextBox stdCalcText5;
        private System.Windows.Forms.TextBox stdCalcText4;
        private System.Windows.Forms.TextBox stdCalcText3;
        private System.Windows.Forms.TextBox stdCalcText2;
        private System.Windows.Forms.TextBox stdCalcText1;
        private System.Windows.Forms.ComboBox stdCalcKey5;
        private System.Windows.Forms.ComboBox stdCalcKey4;
        private System.Windows.Forms.ComboBox stdCalcKey3;
        private System.Windows.Forms.ComboBox stdCalcKey2;
        private System.Windows.Forms.ComboBox stdCalcKey1;
        /// <summary>
        /// Ten slots that okButton_Click, InitializeData and NewKeySelected use in parallel with
        /// stdCalcText: slot i pairs the key dropdown stdCalcKey[i] with the text box
        /// stdCalcText[i]. The constructor fills both arrays in order 1 to 10.
        /// </summary>
        private System.Windows.Forms.ComboBox[] stdCalcKey = new System.Windows.Forms.ComboBox[10];
        private System.Windows.Forms.TextBox[] stdCalcText = new System.Windows.Forms.TextBox[10];
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox clearKeyDropdown;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox quitKeyDropdown;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox hideKeyDropdown;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox clearMemoryKeyDropdown;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox storeMemoryKeyDropdown;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox lockKeyDropdown;
        private System.Windows.Forms.ComboBox getMemoryKeyDropdown;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox precisionDropdown;
        private System.Windows.Forms.CheckBox hideOnCopyCheckbox;
        /// <summary>
        /// Numeric format pattern built from prefs.precision as "0." followed by one '#' per digit.
        /// It is rebuilt in the constructor and again on OK, so it always matches the stored
        /// precision.
        /// </summary>
        private string precisionString;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

		/// <summary>
		/// The order matters. InitializeComponent must create the controls before the arrays are
		/// filled, because the arrays copy the control fields and those are null until then. The
		/// arrays must be filled before InitializeData, which indexes them.
		/// </summary>
		public PreferencesDialog()
		{
			InitializeComponent();

            // Fill the image
            Assembly a = Assembly.GetExecutingAssembly();
            // Loads the About tab picture from a resource embedded in the executing assembly,
            // looked up by its manifest name.
            Stream s = a.GetManifestResourceStream("Calq.calq.gif");

            calqImage.Image = new Bitmap(s);

            int dropDownCounter = 0;
            stdCalcKey[dropDownCounter++] = stdCalcKey1;
            stdCalcKey[dropDownCounter++] = stdCalcKey2;
            stdCalcKey[dropDownCounter++] = stdCalcKey3;
            stdCalcKey[dropDownCounter++] = stdCalcKey4;
            stdCalcKey[dropDownCounter++] = stdCalcKey5;
            stdCalcKey[dropDownCounter++] = stdCalcKey6;
            stdCalcKey[dropDownCounter++] = stdCalcKey7;
            stdCalcKey[dropDownCounter++] = stdCalcKey8;
            stdCalcKey[dropDownCounter++] = stdCalcKey9;
            stdCalcKey[dropDownCounter++] = stdCalcKey10;

            dropDownCounter = 0;
            stdCalcText[dropDownCounter++] = stdCalcText1;
            stdCalcText[dropDownCounter++] = stdCalcText2;
            stdCalcText[dropDownCounter++] = stdCalcText3;
            stdCalcText[dropDownCounter++] = stdCalcText4;
            stdCalcText[dropDownCounter++] = stdCalcText5;
            stdCalcText[dropDownCounter++] = stdCalcText6;
            stdCalcText[dropDownCounter++] = stdCalcText7;
            stdCalcText[dropDownCounter++] = stdCalcText8;
            stdCalcText[dropDownCounter++] = stdCalcText9;
            stdCalcText[dropDownCounter++] = stdCalcText10;

            // Load the preference settings
            try
            {
                // UserAppDataPath ends in a version folder, so cutting at the last separator
                // stores the file one level up. Every build then reads the same file, and the
                // fixed file name keeps the format apart.
                string strBasePath = Application.UserAppDataPath.Substring(0, Application.UserAppDataPath.LastIndexOf(Path.DirectorySeparatorChar));
                string strFile = strBasePath + Path.DirectorySeparatorChar + "CalqPrefs_1_3_1.xml";
                using (Stream stream = new FileStream(strFile, FileMode.Open))
                {
                    IFormatter formatter = new SoapFormatter();
                    // Any exception while opening or deserializing the file lands in the catch
                    // below. That includes a missing file on first run and a file that no longer
                    // matches PreferenceData.
                    prefs = (PreferenceData)formatter.Deserialize(stream);
                }
            }
            catch (Exception)
            {
                // Defaults used when no readable file exists. Nothing is written here, so the file
                // is first created only when OK is clicked.
                prefs = new PreferenceData();
                prefs.hotkey = Shortcut.F7;
                prefs.transparency = 180;
                prefs.hideDelay = 5;
                prefs.screenLocation = "center";
                prefs.clearOnHide = true;
                prefs.showTaskbarIcon = true;
                prefs.standardCalculations = new ListDictionary();
                prefs.historySize = 100;
                prefs.quitKey = "Q";
                prefs.clearKey = "C";
                prefs.lockKey = "L";
                prefs.hideKey = "Escape";
                prefs.storeMemoryKey = "";
                prefs.getMemoryKey = "";
                prefs.clearMemoryKey = "";
                prefs.calculateImmediately = false;
                prefs.fadeEffect = "always";
                prefs.hideOnCopy = true;
                prefs.precision = 6;
            }
            // make sure the precision string is made up
            precisionString = "0.";
            // Precision 6, the default, gives "0.######". Precision 0 leaves just "0.".
            for (int i = 0; i < prefs.precision; i++)
                precisionString += "#";
            
			// Pushes the loaded or default values into the controls. It must come last, because it
			// reads prefs and the slot arrays.
			InitializeData();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Standard designer disposal. Only managed components in the container are released
			// when disposing is true, and the base Form then releases its window.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.preferenceTab = new System.Windows.Forms.TabControl();
            this.aboutTab = new System.Windows.Forms.TabPage();
            this.calqImage = new System.Windows.Forms.PictureBox();
            this.webLinkLabel = new System.Windows.Forms.LinkLabel();
            this.mailLinkLabel = new System.Windows.Forms.LinkLabel();
            this.additionalInfoLabel = new System.Windows.Forms.Label();
            this.infoLabel = new System.Windows.Forms.Label();
            this.displayTab = new System.Windows.Forms.TabPage();
            this.precisionDropdown = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.deactivationEffectLabel = new System.Windows.Forms.Label();
            this.fadeEffectDropdown = new System.Windows.Forms.ComboBox();
            this.calculateImmediatelyCheckbox = new System.Windows.Forms.CheckBox();
            this.hideDelayForeverLabel = new System.Windows.Forms.Label();
            this.hideDelayMediumLabel = new System.Windows.Forms.Label();
            this.hideDelayShortLabel = new System.Windows.Forms.Label();
            this.showTaskbarIconCheckbox = new System.Windows.Forms.CheckBox();
            this.clearInputCheckbox = new System.Windows.Forms.CheckBox();
            this.transparencyMediumLabel = new System.Windows.Forms.Label();
            this.transparencyLowLabel = new System.Windows.Forms.Label();
            this.transparencyHighLabel = new System.Windows.Forms.Label();
            this.hideDelaySlider = new System.Windows.Forms.TrackBar();
            this.transparencySlider = new System.Windows.Forms.TrackBar();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.centerButton = new System.Windows.Forms.RadioButton();
            this.bottomLeftButton = new System.Windows.Forms.RadioButton();
            this.bottomRightButton = new System.Windows.Forms.RadioButton();
            this.topRightButton = new System.Windows.Forms.RadioButton();
            this.topLeftButton = new System.Windows.Forms.RadioButton();
            this.screenLocationLabel = new System.Windows.Forms.Label();
            this.hideDelayLabel = new System.Windows.Forms.Label();
            this.transparencyLabel = new System.Windows.Forms.Label();
            this.standardCalculationTab = new System.Windows.Forms.TabPage();
            this.hideOnCopyCheckbox = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.stdCalcText1 = new System.Windows.Forms.TextBox();
            this.stdCalcKey5 = new System.Windows.Forms.ComboBox();
            this.stdCalcKey4 = new System.Windows.Forms.ComboBox();
            this.stdCalcKey3 = new System.Windows.Forms.ComboBox();
            this.stdCalcKey2 = new System.Windows.Forms.ComboBox();
            this.stdCalcKey1 = new System.Windows.Forms.ComboBox();
            this.stdCalcText10 = new System.Windows.Forms.TextBox();
            this.stdCalcText9 = new System.Windows.Forms.TextBox();
            this.stdCalcText8 = new System.Windows.Forms.TextBox();
            this.stdCalcText7 = new System.Windows.Forms.TextBox();
            this.stdCalcText6 = new System.Windows.Forms.TextBox();
            this.stdCalcKey10 = new System.Windows.Forms.ComboBox();
            this.stdCalcKey9 = new System.Windows.Forms.ComboBox();
            this.stdCalcKey8 = new System.Windows.Forms.ComboBox();
            this.stdCalcKey7 = new System.Windows.Forms.ComboBox();
            this.stdCalcKey6 = new System.Windows.Forms.ComboBox();
            this.stdCalcText5 = new System.Windows.Forms.TextBox();
            this.stdCalcText4 = new System.Windows.Forms.TextBox();
            this.stdCalcText3 = new System.Windows.Forms.TextBox();
            this.stdCalcText2 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.lockKeyDropdown = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.clearMemoryKeyDropdown = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.getMemoryKeyDropdown = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.storeMemoryKeyDropdown = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.hideKeyDropdown = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.quitKeyDropdown = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.clearKeyDropdown = new System.Windows.Forms.ComboBox();
            this.shiftCheckbox = new System.Windows.Forms.CheckBox();
            this.ctrlCheckbox = new System.Windows.Forms.CheckBox();
            this.hotkeyDropdown = new System.Windows.Forms.ComboBox();
            this.activationKeyLabel = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.preferenceTab.SuspendLayout();
            this.aboutTab.SuspendLayout();
            this.displayTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hideDelaySlider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.transparencySlider)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.standardCalculationTab.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // preferenceTab
            // 
            this.preferenceTab.Controls.Add(this.aboutTab);
            this.preferenceTab.Controls.Add(this.displayTab);
            this.preferenceTab.Controls.Add(this.standardCalculationTab);
            this.preferenceTab.Location = new System.Drawing.Point(8, 8);
            this.preferenceTab.Name = "preferenceTab";
            this.preferenceTab.SelectedIndex = 0;
            this.preferenceTab.Size = new System.Drawing.Size(384, 440);
            this.preferenceTab.TabIndex = 0;
            // 
            // aboutTab
            // 
            this.aboutTab.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.aboutTab.Controls.Add(this.calqImage);
            this.aboutTab.Controls.Add(this.webLinkLabel);
            this.aboutTab.Controls.Add(this.mailLinkLabel);
            this.aboutTab.Controls.Add(this.additionalInfoLabel);
            this.aboutTab.Controls.Add(this.infoLabel);
            this.aboutTab.Location = new System.Drawing.Point(4, 22);
            this.aboutTab.Name = "aboutTab";
            this.aboutTab.Size = new System.Drawing.Size(376, 414);
            this.aboutTab.TabIndex = 0;
            this.aboutTab.Text = "About Calq";
            // 
            // calqImage
            // 
            this.calqImage.Location = new System.Drawing.Point(8, 8);
            this.calqImage.Name = "calqImage";
            this.calqImage.Size = new System.Drawing.Size(128, 128);
            this.calqImage.TabIndex = 4;
            this.calqImage.TabStop = false;
            // 
            // webLinkLabel
            // 
            this.webLinkLabel.Location = new System.Drawing.Point(8, 176);
            this.webLinkLabel.Name = "webLinkLabel";
            this.webLinkLabel.Size = new System.Drawing.Size(152, 16);
            this.webLinkLabel.TabIndex = 3;
            this.webLinkLabel.TabStop = true;
            this.webLinkLabel.Text = "http://www.vendor.example";
            this.webLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.webLinkLabel_LinkClicked);
            // 
            // mailLinkLabel
            // 
            this.mailLinkLabel.Location = new System.Drawing.Point(8, 160);
            this.mailLinkLabel.Name = "mailLinkLabel";
            this.mailLinkLabel.Size = new System.Drawing.Size(112, 16);
            this.mailLinkLabel.TabIndex = 2;
            this.mailLinkLabel.TabStop = true;
            this.mailLinkLabel.Text = "info@vendor.example";
            this.mailLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.mailLinkLabel_LinkClicked);
            // 
            // additionalInfoLabel
            // 
            this.additionalInfoLabel.Location = new System.Drawing.Point(8, 144);
            this.additionalInfoLabel.Name = "additionalInfoLabel";
            this.additionalInfoLabel.Size = new System.Drawing.Size(152, 16);
            this.additionalInfoLabel.TabIndex = 1;
            this.additionalInfoLabel.Text = "For additional information:";
            // 
            // infoLabel
            // 
            this.infoLabel.Location = new System.Drawing.Point(144, 16);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(224, 80);
            this.infoLabel.TabIndex = 0;
            this.infoLabel.Text = "Calq is developed by Vendor Software. Special thanks to Alex Example for the design " +
                "of the application icon.";
            // 
            // displayTab
            // 
            this.displayTab.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.displayTab.Controls.Add(this.precisionDropdown);
            this.displayTab.Controls.Add(this.label8);
            this.displayTab.Controls.Add(this.deactivationEffectLabel);
            this.displayTab.Controls.Add(this.fadeEffectDropdown);
            this.displayTab.Controls.Add(this.calculateImmediatelyCheckbox);
            this.displayTab.Controls.Add(this.hideDelayForeverLabel);
            this.displayTab.Controls.Add(this.hideDelayMediumLabel);
            this.displayTab.Controls.Add(this.hideDelayShortLabel);
            this.displayTab.Controls.Add(this.showTaskbarIconCheckbox);
            this.displayTab.Controls.Add(this.clearInputCheckbox);
            this.displayTab.Controls.Add(this.transparencyMediumLabel);
            this.displayTab.Controls.Add(this.transparencyLowLabel);
            this.displayTab.Controls.Add(this.transparencyHighLabel);
            this.displayTab.Controls.Add(this.hideDelaySlider);
            this.displayTab.Controls.Add(this.transparencySlider);
            this.displayTab.Controls.Add(this.groupBox1);
            this.displayTab.Controls.Add(this.screenLocationLabel);
            this.displayTab.Controls.Add(this.hideDelayLabel);
            this.displayTab.Controls.Add(this.transparencyLabel);
            this.displayTab.Location = new System.Drawing.Point(4, 22);
            this.displayTab.Name = "displayTab";
            this.displayTab.Size = new System.Drawing.Size(376, 414);
            this.displayTab.TabIndex = 1;
            this.displayTab.Text = "Display";
            // 
            // precisionDropdown
            // 
            this.precisionDropdown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.precisionDropdown.Items.AddRange(new object[] {
            "0 digits",
            "1 digit",
            "2 digits",
            "3 digits",
            "4 digits",
            "5 digits",
            "6 digits",
            "7 digits",
            "8 digits",
            "9 digits",
            "10 digits"});
            this.precisionDropdown.Location = new System.Drawing.Point(144, 280);
            this.precisionDropdown.Name = "precisionDropdown";
            this.precisionDropdown.Size = new System.Drawing.Size(136, 21);
            this.precisionDropdown.TabIndex = 27;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(8, 282);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(128, 16);
            this.label8.TabIndex = 26;
            this.label8.Text = "Display precision";
            // 
            // deactivationEffectLabel
            // 
            this.deactivationEffectLabel.Location = new System.Drawing.Point(8, 250);
            this.deactivationEffectLabel.Name = "deactivationEffectLabel";
            this.deactivationEffectLabel.Size = new System.Drawing.Size(112, 16);
            this.deactivationEffectLabel.TabIndex = 25;
            this.deactivationEffectLabel.Text = "(De)activation effect";
            // 
            // fadeEffectDropdown
            // 
            this.fadeEffectDropdown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fadeEffectDropdown.Items.AddRange(new object[] {
            "Never fade",
            "Fade on show",
            "Fade on hide",
            "Always fade"});
            this.fadeEffectDropdown.Location = new System.Drawing.Point(144, 248);
            this.fadeEffectDropdown.Name = "fadeEffectDropdown";
            this.fadeEffectDropdown.Size = new System.Drawing.Size(136, 21);
            this.fadeEffectDropdown.TabIndex = 24;
            // 
            // calculateImmediatelyCheckbox
            // 
            this.calculateImmediatelyCheckbox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.calculateImmediatelyCheckbox.Location = new System.Drawing.Point(144, 376);
            this.calculateImmediatelyCheckbox.Name = "calculateImmediatelyCheckbox";
            this.calculateImmediatelyCheckbox.Size = new System.Drawing.Size(144, 24);
            this.calculateImmediatelyCheckbox.TabIndex = 23;
            this.calculateImmediatelyCheckbox.Text = "Calculate immediately";
            // 
            // hideDelayForeverLabel
            // 
            this.hideDelayForeverLabel.Location = new System.Drawing.Point(320, 224);
            this.hideDelayForeverLabel.Name = "hideDelayForeverLabel";
            this.hideDelayForeverLabel.Size = new System.Drawing.Size(44, 16);
            this.hideDelayForeverLabel.TabIndex = 22;
            this.hideDelayForeverLabel.Text = "Forever";
            // 
            // hideDelayMediumLabel
            // 
            this.hideDelayMediumLabel.Location = new System.Drawing.Point(240, 224);
            this.hideDelayMediumLabel.Name = "hideDelayMediumLabel";
            this.hideDelayMediumLabel.Size = new System.Drawing.Size(48, 16);
            this.hideDelayMediumLabel.TabIndex = 21;
            this.hideDelayMediumLabel.Text = "Medium";
            // 
            // hideDelayShortLabel
            // 
            this.hideDelayShortLabel.Location = new System.Drawing.Point(144, 224);
            this.hideDelayShortLabel.Name = "hideDelayShortLabel";
            this.hideDelayShortLabel.Size = new System.Drawing.Size(40, 16);
            this.hideDelayShortLabel.TabIndex = 20;
            this.hideDelayShortLabel.Text = "Short";
            // 
            // showTaskbarIconCheckbox
            // 
            this.showTaskbarIconCheckbox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.showTaskbarIconCheckbox.Location = new System.Drawing.Point(144, 344);
            this.showTaskbarIconCheckbox.Name = "showTaskbarIconCheckbox";
            this.showTaskbarIconCheckbox.Size = new System.Drawing.Size(144, 24);
            this.showTaskbarIconCheckbox.TabIndex = 15;
            this.showTaskbarIconCheckbox.Text = "Show taskbar icon";
            // 
            // clearInputCheckbox
            // 
            this.clearInputCheckbox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.clearInputCheckbox.Location = new System.Drawing.Point(144, 312);
            this.clearInputCheckbox.Name = "clearInputCheckbox";
            this.clearInputCheckbox.Size = new System.Drawing.Size(144, 24);
            this.clearInputCheckbox.TabIndex = 14;
            this.clearInputCheckbox.Text = "Clear on hide";
            // 
            // transparencyMediumLabel
            // 
            this.transparencyMediumLabel.Location = new System.Drawing.Point(240, 168);
            this.transparencyMediumLabel.Name = "transparencyMediumLabel";
            this.transparencyMediumLabel.Size = new System.Drawing.Size(48, 16);
            this.transparencyMediumLabel.TabIndex = 13;
            this.transparencyMediumLabel.Text = "Medium";
            // 
            // transparencyLowLabel
            // 
            this.transparencyLowLabel.Location = new System.Drawing.Point(336, 168);
            this.transparencyLowLabel.Name = "transparencyLowLabel";
            this.transparencyLowLabel.Size = new System.Drawing.Size(32, 16);
            this.transparencyLowLabel.TabIndex = 12;
            this.transparencyLowLabel.Text = "Low";
            // 
            // transparencyHighLabel
            // 
            this.transparencyHighLabel.Location = new System.Drawing.Point(144, 168);
            this.transparencyHighLabel.Name = "transparencyHighLabel";
            this.transparencyHighLabel.Size = new System.Drawing.Size(32, 16);
            this.transparencyHighLabel.TabIndex = 11;
            this.transparencyHighLabel.Text = "High";
            // 
            // hideDelaySlider
            // 
            this.hideDelaySlider.AutoSize = false;
            this.hideDelaySlider.LargeChange = 20;
            this.hideDelaySlider.Location = new System.Drawing.Point(144, 192);
            this.hideDelaySlider.Maximum = 100;
            this.hideDelaySlider.Minimum = 10;
            this.hideDelaySlider.Name = "hideDelaySlider";
            this.hideDelaySlider.Size = new System.Drawing.Size(224, 32);
            this.hideDelaySlider.TabIndex = 10;
            this.hideDelaySlider.TickFrequency = 50;
            this.hideDelaySlider.Value = 60;
            // 
            // transparencySlider
            // 
            this.transparencySlider.AutoSize = false;
            this.transparencySlider.Location = new System.Drawing.Point(144, 136);
            this.transparencySlider.Maximum = 255;
            this.transparencySlider.Minimum = 55;
            this.transparencySlider.Name = "transparencySlider";
            this.transparencySlider.Size = new System.Drawing.Size(224, 32);
            this.transparencySlider.TabIndex = 9;
            this.transparencySlider.TickFrequency = 100;
            this.transparencySlider.Value = 170;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.centerButton);
            this.groupBox1.Controls.Add(this.bottomLeftButton);
            this.groupBox1.Controls.Add(this.bottomRightButton);
            this.groupBox1.Controls.Add(this.topRightButton);
            this.groupBox1.Controls.Add(this.topLeftButton);
            this.groupBox1.Location = new System.Drawing.Point(144, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(216, 120);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            // 
            // centerButton
            // 
            this.centerButton.Checked = true;
            this.centerButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.centerButton.Location = new System.Drawing.Point(100, 52);
            this.centerButton.Name = "centerButton";
            this.centerButton.Size = new System.Drawing.Size(16, 24);
            this.centerButton.TabIndex = 20;
            this.centerButton.TabStop = true;
            // 
            // bottomLeftButton
            // 
            this.bottomLeftButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bottomLeftButton.Location = new System.Drawing.Point(16, 88);
            this.bottomLeftButton.Name = "bottomLeftButton";
            this.bottomLeftButton.Size = new System.Drawing.Size(16, 24);
            this.bottomLeftButton.TabIndex = 19;
            // 
            // bottomRightButton
            // 
            this.bottomRightButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bottomRightButton.Location = new System.Drawing.Point(184, 88);
            this.bottomRightButton.Name = "bottomRightButton";
            this.bottomRightButton.Size = new System.Drawing.Size(16, 24);
            this.bottomRightButton.TabIndex = 18;
            // 
            // topRightButton
            // 
            this.topRightButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.topRightButton.Location = new System.Drawing.Point(184, 16);
            this.topRightButton.Name = "topRightButton";
            this.topRightButton.Size = new System.Drawing.Size(16, 24);
            this.topRightButton.TabIndex = 17;
            // 
            // topLeftButton
            // 
            this.topLeftButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.topLeftButton.Location = new System.Drawing.Point(16, 16);
            this.topLeftButton.Name = "topLeftButton";
            this.topLeftButton.Size = new System.Drawing.Size(16, 24);
            this.topLeftButton.TabIndex = 16;
            // 
            // screenLocationLabel
            // 
            this.screenLocationLabel.Location = new System.Drawing.Point(8, 40);
            this.screenLocationLabel.Name = "screenLocationLabel";
            this.screenLocationLabel.Size = new System.Drawing.Size(88, 16);
            this.screenLocationLabel.TabIndex = 4;
            this.screenLocationLabel.Text = "Screen location";
            // 
            // hideDelayLabel
            // 
            this.hideDelayLabel.Location = new System.Drawing.Point(8, 200);
            this.hideDelayLabel.Name = "hideDelayLabel";
            this.hideDelayLabel.Size = new System.Drawing.Size(88, 16);
            this.hideDelayLabel.TabIndex = 6;
            this.hideDelayLabel.Text = "Hide delay";
            // 
            // transparencyLabel
            // 
            this.transparencyLabel.Location = new System.Drawing.Point(8, 144);
            this.transparencyLabel.Name = "transparencyLabel";
            this.transparencyLabel.Size = new System.Drawing.Size(88, 16);
            this.transparencyLabel.TabIndex = 5;
            this.transparencyLabel.Text = "Transparency";
            // 
            // standardCalculationTab
            // 
            this.standardCalculationTab.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.standardCalculationTab.Controls.Add(this.hideOnCopyCheckbox);
            this.standardCalculationTab.Controls.Add(this.groupBox2);
            this.standardCalculationTab.Controls.Add(this.label7);
            this.standardCalculationTab.Controls.Add(this.lockKeyDropdown);
            this.standardCalculationTab.Controls.Add(this.label4);
            this.standardCalculationTab.Controls.Add(this.clearMemoryKeyDropdown);
            this.standardCalculationTab.Controls.Add(this.label5);
            this.standardCalculationTab.Controls.Add(this.getMemoryKeyDropdown);
            this.standardCalculationTab.Controls.Add(this.label6);
            this.standardCalculationTab.Controls.Add(this.storeMemoryKeyDropdown);
            this.standardCalculationTab.Controls.Add(this.label3);
            this.standardCalculationTab.Controls.Add(this.hideKeyDropdown);
            this.standardCalculationTab.Controls.Add(this.label2);
            this.standardCalculationTab.Controls.Add(this.quitKeyDropdown);
            this.standardCalculationTab.Controls.Add(this.label1);
            this.standardCalculationTab.Controls.Add(this.clearKeyDropdown);
            this.standardCalculationTab.Controls.Add(this.shiftCheckbox);
            this.standardCalculationTab.Controls.Add(this.ctrlCheckbox);
            this.standardCalculationTab.Controls.Add(this.hotkeyDropdown);
            this.standardCalculationTab.Controls.Add(this.activationKeyLabel);
            this.standardCalculationTab.Location = new System.Drawing.Point(4, 22);
            this.standardCalculationTab.Name = "standardCalculationTab";
            this.standardCalculationTab.Size = new System.Drawing.Size(376, 414);
            this.standardCalculationTab.TabIndex = 2;
            this.standardCalculationTab.Text = "Keys";
            // 
            // hideOnCopyCheckbox
            // 
            this.hideOnCopyCheckbox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.hideOnCopyCheckbox.Location = new System.Drawing.Point(104, 48);
            this.hideOnCopyCheckbox.Name = "hideOnCopyCheckbox";
            this.hideOnCopyCheckbox.Size = new System.Drawing.Size(152, 24);
            this.hideOnCopyCheckbox.TabIndex = 61;
            this.hideOnCopyCheckbox.Text = "Hide after copy (Ctrl-C)";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.stdCalcText1);
            this.groupBox2.Controls.Add(this.stdCalcKey5);
            this.groupBox2.Controls.Add(this.stdCalcKey4);
            this.groupBox2.Controls.Add(this.stdCalcKey3);
            this.groupBox2.Controls.Add(this.stdCalcKey2);
            this.groupBox2.Controls.Add(this.stdCalcKey1);
            this.groupBox2.Controls.Add(this.stdCalcText10);
            this.groupBox2.Controls.Add(this.stdCalcText9);
            this.groupBox2.Controls.Add(this.stdCalcText8);
            this.groupBox2.Controls.Add(this.stdCalcText7);
            this.groupBox2.Controls.Add(this.stdCalcText6);
            this.groupBox2.Controls.Add(this.stdCalcKey10);
            this.groupBox2.Controls.Add(this.stdCalcKey9);
            this.groupBox2.Controls.Add(this.stdCalcKey8);
            this.groupBox2.Controls.Add(this.stdCalcKey7);
            this.groupBox2.Controls.Add(this.stdCalcKey6);
            this.groupBox2.Controls.Add(this.stdCalcText5);
            this.groupBox2.Controls.Add(this.stdCalcText4);
            this.groupBox2.Controls.Add(this.stdCalcText3);
            this.groupBox2.Controls.Add(this.stdCalcText2);
            this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBox2.Location = new System.Drawing.Point(8, 224);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(360, 184);
            this.groupBox2.TabIndex = 60;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Standard calculations";
            // 
            // stdCalcText1
            // 
            this.stdCalcText1.Location = new System.Drawing.Point(80, 32);
            this.stdCalcText1.Name = "stdCalcText1";
            this.stdCalcText1.Size = new System.Drawing.Size(88, 20);
            this.stdCalcText1.TabIndex = 31;
            this.stdCalcText1.Text = "";
            // 
            // stdCalcKey5
            // 
            this.stdCalcKey5.Items.AddRange(new object[] {
            "",
            "A",
            "B",
            "C",
            "D",
            "E",
            "F",
            "G",
            "H",
            "I",
            "J",
            "K",
            "L",
            "M",
            "N",
            "O",
            "P",
            "Q",
            "R",
            "S",
            "T",
            "U",
            "V",
            "W",
            "X",
            "Y",
            "Z"});
            this.stdCalcKey5.Location = new System.Drawing.Point(8, 152);
            this.stdCalcKey5.Name = "stdCalcKey5";
            this.stdCalcKey5.Size = new System.Drawing.Size(64, 21);
            this.stdCalcKey5.TabIndex = 30;
            this.stdCalcKey5.SelectedIndexChanged += new System.EventHandler(this.stdCalcKey5_SelectedIndexChanged);
            // 
            // stdCalcKey4
            // 
            this.stdCalcKey4.Items.AddRange(new object[] {
            "",
            "A",
            "B",
            "C",
            "D",
            "E",
            "F",
            "G",
            "H",
            "I",
            "J",
            "K",
            "L",
            "M",
            "N",
            "O",
            "P",
            "Q",
            "R",
            "S",
            "T",
            "U",
            "V",
            "W",
            "X",
            "Y",
            "Z"});
            this.stdCalcKey4.Location = new System.Drawing.Point(8, 122);
            this.stdCalcKey4.Name = "stdCalcKey4";
            this.stdCalcKey4.Size = new System.Drawing.Size(64, 21);
            this.stdCalcKey4.TabIndex = 29;
            this.stdCalcKey4.SelectedIndexChanged += new System.EventHandler(this.stdCalcKey4_SelectedIndexChanged);
            // 
            // stdCalcKey3
            // 
            this.stdCalcKey3.Items.AddRange(new object[] {
            "",
            "A",
            "B",
            "C",
            "D",
            "E",
            "F",
            "G",
            "H",
            "I",
            "J",
            "K",
            "L",
            "M",
            "N",
            "O",
            "P",
            "Q",
            "R",
            "S",
            "T",
            "U",
            "V",
            "W",
            "X",
            "Y",
            "Z"});
            this.stdCalcKey3.Location = new System.Drawing.Point(8, 92);
            this.stdCalcKey3.Name = "stdCalcKey3";
            this.stdCalcKey3.Size = new System.Drawing.Size(64, 21);
            this.stdCalcKey3.TabIndex = 28;
            this.stdCalcKey3.SelectedIndexChanged += new System.EventHandler(this.stdCalcKey3_SelectedIndexChanged);
            // 
            // stdCalcKey2
            // 
            this.stdCalcKey2.Items.AddRange(new object[] {
            "",
            "A",
            "B",
            "C",
            "D",
            "E",
            "F",
            "G",
            "H",
            "I",
            "J",
            "K",
            "L",
            "M",
            "N",
            "O",
            "P",
            "Q",
            "R",
            "S",
            "T",
            "U",
            "V",
            "W",
            "X",
            "Y",
            "Z"});
            this.stdCalcKey2.Location = new System.Drawing.Point(8, 62);
            this.stdCalcKey2.Name = "stdCalcKey2";
            this.stdCalcKey2.Size = new System.Drawing.Size(64, 21);
            this.stdCalcKey2.TabIndex = 27;
            this.stdCalcKey2.SelectedIndexChanged += new System.EventHandler(this.stdCalcKey2_SelectedIndexChanged);
            // 
            // stdCalcKey1
            // 
            this.stdCalcKey1.Items.AddRange(new object[] {
            "",
            "A",
            "B",
            "C",
            "D",
            "E",
            "F",
            "G",
            "H",
            "I",
            "J",
            "K",
            "L",
            "M",
            "N",
            "O",
            "P",
            "Q",
            "R",
            "S",
            "T",
            "U",
            "V",
            "W",
            "X",
            "Y",
            "Z"});
            this.stdCalcKey1.Location = new System.Drawing.Point(8, 32);
            this.stdCalcKey1.Name = "stdCalcKey1";
            this.stdCalcKey1.Size = new System.Drawing.Size(64, 21);
            this.stdCalcKey1.TabIndex = 26;
            this.stdCalcKey1.SelectedIndexChanged += new System.EventHandler(this.stdCalcKey1_SelectedIndexChanged);
            // 
            // stdCalcText10
            // 
            this.stdCalcText10.Location = new System.Drawing.Point(264, 152);
            this.stdCalcText10.Name = "stdCalcText10";
            this.stdCalcText10.Size = new System.Drawing.Size(88, 20);
            this.stdCalcText10.TabIndex = 45;
            this.stdCalcText10.Text = "";
            // 
            // stdCalcText9
            // 
            this.stdCalcText9.Location = new System.Drawing.Point(264, 122);
            this.stdCalcText9.Name = "stdCalcText9";
            this.stdCalcText9.Size = new System.Drawing.Size(88, 20);
            this.stdCalcText9.TabIndex = 44;
            this.stdCalcText9.Text = "";
            // 
            // stdCalcText8
            // 
            this.stdCalcText8.Location = new System.Drawing.Point(264, 92);
            this.stdCalcText8.Name = "stdCalcText8";
            this.stdCalcText8.Size = new System.Drawing.Size(88, 20);
            this.stdCalcText8.TabIndex = 43;
            this.stdCalcText8.Text = "";
            // 
            // stdCalcText7
            // 
            this.stdCalcText7.Location = new System.Drawing.Point(264, 62);
            this.stdCalcText7.Name = "stdCalcText7";
            this.stdCalcText7.Size = new System.Drawing.Size(88, 20);
            this.stdCalcText7.TabIndex = 42;
            this.stdCalcText7.Text = "";
            // 
            // stdCalcText6
            // 
            this.stdCalcText6.Location = new System.Drawing.Point(264, 32);
            this.stdCalcText6.Name = "stdCalcText6";
            this.stdCalcText6.Size = new System.Drawing.Size(88, 20);
            this.stdCalcText6.TabIndex = 41;
            this.stdCalcText6.Text = "";
            // 
            // stdCalcKey10
            // 
            this.stdCalcKey10.Items.AddRange(new object[] {
            "",
            "A",
            "B",
            "C",
            "D",
            "E",
            "F",
            "G",
            "H",
            "I",
            "J",
            "K",
            "L",
            "M",
            "N",
            "O",
            "P",
            "Q",
            "R",
            "S",
            "T",
            "U",
            "V",
            "W",
            "X",
            "Y",
            "Z"});
            this.stdCalcKey10.Location = new System.Drawing.Point(192, 152);
            this.stdCalcKey10.Name = "stdCalcKey10";
            this.stdCalcKey10.Size = new System.Drawing.Size(64, 21);
            this.stdCalcKey10.TabIndex = 40;
            this.stdCalcKey10.SelectedIndexChanged += new System.EventHandler(this.stdCalcKey10_SelectedIndexChanged);
            // 
            // stdCalcKey9
            // 
            this.stdCalcKey9.Items.AddRange(new object[] {
            "",
            "A",
            "B",
            "C",
            "D",
            "E",
            "F",
            "G",
            "H",
            "I",
            "J",
            "K",
            "L",
            "M",
            "N",
            "O",
            "P",
            "Q",
            "R",
            "S",
            "T",
            "U",
            "V",
            "W",
            "X",
            "Y",
            "Z"});
            this.stdCalcKey9.Location = new System.Drawing.Point(192, 122);
            this.stdCalcKey9.Name = "stdCalcKey9";
            this.stdCalcKey9.Size = new System.Drawing.Size(64, 21);
            this.stdCalcKey9.TabIndex = 39;
            this.stdCalcKey9.SelectedIndexChanged += new System.EventHandler(this.stdCalcKey9_SelectedIndexChanged);
            // 
            // stdCalcKey8
            // 
            this.stdCalcKey8.Items.AddRange(new object[] {
            "",
            "A",
            "B",
            "C",
            "D",
            "E",
            "F",
            "G",
            "H",
            "I",
            "J",
            "K",
            "L",
            "M",
            "N",
            "O",
            "P",
            "Q",
            "R",
            "S",
            "T",
            "U",
            "V",
            "W",
            "X",
            "Y",
            "Z"});
            this.stdCalcKey8.Location = new System.Drawing.Point(192, 92);
            this.stdCalcKey8.Name = "stdCalcKey8";
            this.stdCalcKey8.Size = new System.Drawing.Size(64, 21);
            this.stdCalcKey8.TabIndex = 38;
            this.stdCalcKey8.SelectedIndexChanged += new System.EventHandler(this.stdCalcKey8_SelectedIndexChanged);
            // 
            // stdCalcKey7
            // 
            this.stdCalcKey7.Items.AddRange(new object[] {
            "",
            "A",
            "B",
            "C",
            "D",
            "E",
            "F",
            "G",
            "H",
            "I",
            "J",
            "K",
            "L",
            "M",
            "N",
            "O",
            "P",
            "Q",
            "R",
            "S",
            "T",
            "U",
            "V",
            "W",
            "X",
            "Y",
            "Z"});
            this.stdCalcKey7.Location = new System.Drawing.Point(192, 62);
            this.stdCalcKey7.Name = "stdCalcKey7";
            this.stdCalcKey7.Size = new System.Drawing.Size(64, 21);
            this.stdCalcKey7.TabIndex = 37;
            this.stdCalcKey7.SelectedIndexChanged += new System.EventHandler(this.stdCalcKey7_SelectedIndexChanged);
            // 
            // stdCalcKey6
            // 
            this.stdCalcKey6.Items.AddRange(new object[] {
            "",
            "A",
            "B",
            "C",
            "D",
            "E",
            "F",
            "G",
            "H",
            "I",
            "J",
            "K",
            "L",
            "M",
            "N",
            "O",
            "P",
            "Q",
            "R",
            "S",
            "T",
            "U",
            "V",
            "W",
            "X",
            "Y",
            "Z"});
            this.stdCalcKey6.Location = new System.Drawing.Point(192, 32);
            this.stdCalcKey6.Name = "stdCalcKey6";
            this.stdCalcKey6.Size = new System.Drawing.Size(64, 21);
            this.stdCalcKey6.TabIndex = 36;
            this.stdCalcKey6.SelectedIndexChanged += new System.EventHandler(this.stdCalcKey6_SelectedIndexChanged);
            // 
            // stdCalcText5
            // 
            this.stdCalcText5.Location = new System.Drawing.Point(80, 152);
            this.stdCalcText5.Name = "stdCalcText5";
            this.stdCalcText5.Size = new System.Drawing.Size(88, 20);
            this.stdCalcText5.TabIndex = 35;
            this.stdCalcText5.Text = "";
            // 
            // stdCalcText4
            // 
            this.stdCalcText4.Location = new System.Drawing.Point(80, 122);
            this.stdCalcText4.Name = "stdCalcText4";
            this.stdCalcText4.Size = new System.Drawing.Size(88, 20);
            this.stdCalcText4.TabIndex = 34;
            this.stdCalcText4.Text = "";
            // 
            // stdCalcText3
            // 
            this.stdCalcText3.Location = new System.Drawing.Point(80, 92);
            this.stdCalcText3.Name = "stdCalcText3";
            this.stdCalcText3.Size = new System.Drawing.Size(88, 20);
            this.stdCalcText3.TabIndex = 33;
            this.stdCalcText3.Text = "";
            // 
            // stdCalcText2
            // 
            this.stdCalcText2.Location = new System.Drawing.Point(80, 62);
            this.stdCalcText2.Name = "stdCalcText2";
            this.stdCalcText2.Size = new System.Drawing.Size(88, 20);
            this.stdCalcText2.TabIndex = 32;
            this.stdCalcText2.Text = "";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 152);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(80, 16);
            this.label7.TabIndex = 59;
            this.label7.Text = "Lock";
            // 
            // lockKeyDropdown
            // 
            this.lockKeyDropdown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lockKeyDropdown.Items.AddRange(new object[] {
            "",
            "Escape",
            "Delete",
            "A",
            "B",
            "C",
            "D",
            "E",
            "F",
            "G",
            "H",
            "I",
            "J",
            "K",
            "L",
            "M",
            "N",
            "O",
            "P",
            "Q",
            "R",
            "S",
            "T",
            "U",
            "V",
            "W",
            "X",
            "Y",
            "Z"});
            this.lockKeyDropdown.Location = new System.Drawing.Point(96, 150);
            this.lockKeyDropdown.Name = "lockKeyDropdown";
            this.lockKeyDropdown.Size = new System.Drawing.Size(64, 21);
            this.lockKeyDropdown.TabIndex = 58;
            this.lockKeyDropdown.SelectedIndexChanged += new System.EventHandler(this.lockKeyDropdown_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(208, 152);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 16);
            this.label4.TabIndex = 57;
            this.label4.Text = "Clear memory";
            // 
            // clearMemoryKeyDropdown
            // 
            this.clearMemoryKeyDropdown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.clearMemoryKeyDropdown.Items.AddRange(new object[] {
            "",
            "A",
            "B",
            "C",
            "D",
            "E",
            "F",
            "G",
            "H",
            "I",
            "J",
            "K",
            "L",
            "M",
            "N",
            "O",
            "P",
            "Q",
            "R",
            "S",
            "T",
            "U",
            "V",
            "W",
            "X",
            "Y",
            "Z"});
            this.clearMemoryKeyDropdown.Location = new System.Drawing.Point(296, 150);
            this.clearMemoryKeyDropdown.Name = "clearMemoryKeyDropdown";
            this.clearMemoryKeyDropdown.Size = new System.Drawing.Size(64, 21);
            this.clearMemoryKeyDropdown.TabIndex = 56;
            this.clearMemoryKeyDropdown.SelectedIndexChanged += new System.EventHandler(this.clearMemoryKeyDropdown_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(208, 120);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(80, 16);
            this.label5.TabIndex = 55;
            this.label5.Text = "Recall memory";
            // 
            // getMemoryKeyDropdown
            // 
            this.getMemoryKeyDropdown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.getMemoryKeyDropdown.Items.AddRange(new object[] {
            "",
            "A",
            "B",
            "C",
            "D",
            "E",
            "F",
            "G",
            "H",
            "I",
            "J",
            "K",
            "L",
            "M",
            "N",
            "O",
            "P",
            "Q",
            "R",
            "S",
            "T",
            "U",
            "V",
            "W",
            "X",
            "Y",
            "Z"});
            this.getMemoryKeyDropdown.Location = new System.Drawing.Point(296, 118);
            this.getMemoryKeyDropdown.Name = "getMemoryKeyDropdown";
            this.getMemoryKeyDropdown.Size = new System.Drawing.Size(64, 21);
            this.getMemoryKeyDropdown.TabIndex = 54;
            this.getMemoryKeyDropdown.SelectedIndexChanged += new System.EventHandler(this.getMemoryKeyDropdown_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(208, 88);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(88, 16);
            this.label6.TabIndex = 53;
            this.label6.Text = "Store in memory";
            // 
            // storeMemoryKeyDropdown
            // 
            this.storeMemoryKeyDropdown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.storeMemoryKeyDropdown.Items.AddRange(new object[] {
            "",
            "A",
            "B",
            "C",
            "D",
            "E",
            "F",
            "G",
            "H",
            "I",
            "J",
            "K",
            "L",
            "M",
            "N",
            "O",
            "P",
            "Q",
            "R",
            "S",
            "T",
            "U",
            "V",
            "W",
            "X",
            "Y",
            "Z"});
            this.storeMemoryKeyDropdown.Location = new System.Drawing.Point(296, 86);
            this.storeMemoryKeyDropdown.Name = "storeMemoryKeyDropdown";
            this.storeMemoryKeyDropdown.Size = new System.Drawing.Size(64, 21);
            this.storeMemoryKeyDropdown.TabIndex = 52;
            this.storeMemoryKeyDropdown.SelectedIndexChanged += new System.EventHandler(this.storeMemoryKeyDropdown_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 88);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 16);
            this.label3.TabIndex = 51;
            this.label3.Text = "Hide Calq";
            // 
            // hideKeyDropdown
            // 
            this.hideKeyDropdown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.hideKeyDropdown.Items.AddRange(new object[] {
            "",
            "Escape",
            "Delete",
            "A",
            "B",
            "C",
            "D",
            "E",
            "F",
            "G",
            "H",
            "I",
            "J",
            "K",
            "L",
            "M",
            "N",
            "O",
            "P",
            "Q",
            "R",
            "S",
            "T",
            "U",
            "V",
            "W",
            "X",
            "Y",
            "Z"});
            this.hideKeyDropdown.Location = new System.Drawing.Point(96, 86);
            this.hideKeyDropdown.Name = "hideKeyDropdown";
            this.hideKeyDropdown.Size = new System.Drawing.Size(64, 21);
            this.hideKeyDropdown.TabIndex = 50;
            this.hideKeyDropdown.SelectedIndexChanged += new System.EventHandler(this.hideKeyDropdown_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 184);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 16);
            this.label2.TabIndex = 49;
            this.label2.Text = "Quit Calq";
            // 
            // quitKeyDropdown
            // 
            this.quitKeyDropdown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.quitKeyDropdown.Items.AddRange(new object[] {
            "",
            "Escape",
            "Delete",
            "A",
            "B",
            "C",
            "D",
            "E",
            "F",
            "G",
            "H",
            "I",
            "J",
            "K",
            "L",
            "M",
            "N",
            "O",
            "P",
            "Q",
            "R",
            "S",
            "T",
            "U",
            "V",
            "W",
            "X",
            "Y",
            "Z"});
            this.quitKeyDropdown.Location = new System.Drawing.Point(96, 182);
            this.quitKeyDropdown.Name = "quitKeyDropdown";
            this.quitKeyDropdown.Size = new System.Drawing.Size(64, 21);
            this.quitKeyDropdown.TabIndex = 48;
            this.quitKeyDropdown.SelectedIndexChanged += new System.EventHandler(this.quitKeyDropdown_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 120);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 16);
            this.label1.TabIndex = 47;
            this.label1.Text = "Clear input";
            // 
            // clearKeyDropdown
            // 
            this.clearKeyDropdown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.clearKeyDropdown.Items.AddRange(new object[] {
            "",
            "Escape",
            "Delete",
            "A",
            "B",
            "C",
            "D",
            "E",
            "F",
            "G",
            "H",
            "I",
            "J",
            "K",
            "L",
            "M",
            "N",
            "O",
            "P",
            "Q",
            "R",
            "S",
            "T",
            "U",
            "V",
            "W",
            "X",
            "Y",
            "Z"});
            this.clearKeyDropdown.Location = new System.Drawing.Point(96, 118);
            this.clearKeyDropdown.Name = "clearKeyDropdown";
            this.clearKeyDropdown.Size = new System.Drawing.Size(64, 21);
            this.clearKeyDropdown.TabIndex = 46;
            this.clearKeyDropdown.SelectedIndexChanged += new System.EventHandler(this.clearKeyDropdown_SelectedIndexChanged);
            // 
            // shiftCheckbox
            // 
            this.shiftCheckbox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.shiftCheckbox.Location = new System.Drawing.Point(152, 16);
            this.shiftCheckbox.Name = "shiftCheckbox";
            this.shiftCheckbox.Size = new System.Drawing.Size(48, 24);
            this.shiftCheckbox.TabIndex = 25;
            this.shiftCheckbox.Text = "Shift";
            // 
            // ctrlCheckbox
            // 
            this.ctrlCheckbox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ctrlCheckbox.Location = new System.Drawing.Point(104, 16);
            this.ctrlCheckbox.Name = "ctrlCheckbox";
            this.ctrlCheckbox.Size = new System.Drawing.Size(48, 24);
            this.ctrlCheckbox.TabIndex = 24;
            this.ctrlCheckbox.Text = "Ctrl";
            // 
            // hotkeyDropdown
            // 
            this.hotkeyDropdown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.hotkeyDropdown.Items.AddRange(new object[] {
            "F1",
            "F2",
            "F3",
            "F4",
            "F5",
            "F6",
            "F7",
            "F8",
            "F9",
            "F10",
            "F11",
            "F12",
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9"});
            this.hotkeyDropdown.Location = new System.Drawing.Point(200, 18);
            this.hotkeyDropdown.Name = "hotkeyDropdown";
            this.hotkeyDropdown.Size = new System.Drawing.Size(56, 21);
            this.hotkeyDropdown.TabIndex = 23;
            this.hotkeyDropdown.SelectedIndexChanged += new System.EventHandler(this.hotkeyDropdown_SelectedIndexChanged);
            // 
            // activationKeyLabel
            // 
            this.activationKeyLabel.Location = new System.Drawing.Point(8, 20);
            this.activationKeyLabel.Name = "activationKeyLabel";
            this.activationKeyLabel.Size = new System.Drawing.Size(80, 16);
            this.activationKeyLabel.TabIndex = 22;
            this.activationKeyLabel.Text = "Activation Key";
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.okButton.Location = new System.Drawing.Point(320, 456);
            this.okButton.Name = "okButton";
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cancelButton.Location = new System.Drawing.Point(232, 456);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            // 
            // PreferencesDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(402, 488);
            this.ControlBox = false;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.preferenceTab);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "PreferencesDialog";
            this.Text = "Calq Preferences";
            this.preferenceTab.ResumeLayout(false);
            this.aboutTab.ResumeLayout(false);
            this.displayTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hideDelaySlider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.transparencySlider)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.standardCalculationTab.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Copies prefs into the controls. It is public, so the controls can be reset after a
        /// Cancel has left edited values in them. The hide delay is shown at ten times its value,
        /// so 5 becomes slider position 50. TrackBar throws ArgumentOutOfRangeException for values
        /// outside 10 to 100 (hide delay 1.0 to 10.0) or 55 to 255 (transparency). An unknown
        /// screen location selects the center button, and an unknown fade effect selects index 2,
        /// "Fade on hide".
        /// </summary>
        public void InitializeData()
        {
            // initialize transparency
            hideDelaySlider.Value = (int)(prefs.hideDelay * 10);
            transparencySlider.Value = prefs.transparency;

            clearInputCheckbox.Checked = prefs.clearOnHide;
            showTaskbarIconCheckbox.Checked = prefs.showTaskbarIcon;
            calculateImmediatelyCheckbox.Checked = prefs.calculateImmediately;
            hideOnCopyCheckbox.Checked = prefs.hideOnCopy;

            // initialize screen location
            if (prefs.screenLocation == "topleft")
                topLeftButton.Checked = true;
            else if (prefs.screenLocation == "topright")
                topRightButton.Checked = true;
            else if (prefs.screenLocation == "center")
                centerButton.Checked = true;
            else if (prefs.screenLocation == "bottomleft")
                bottomLeftButton.Checked = true;
            else if (prefs.screenLocation == "bottomright")
                bottomRightButton.Checked = true;
            else
                centerButton.Checked = true;

            // Initialize fading
            if (prefs.fadeEffect == "never")
                fadeEffectDropdown.SelectedIndex = 0;
            else if (prefs.fadeEffect == "onshow")
                fadeEffectDropdown.SelectedIndex = 1;
            else if (prefs.fadeEffect == "onhide")
                fadeEffectDropdown.SelectedIndex = 2;
            else if (prefs.fadeEffect == "always")
                fadeEffectDropdown.SelectedIndex = 3;
            else
                fadeEffectDropdown.SelectedIndex = 2;

            // initialize activation key
            if (prefs.hotkey >= Shortcut.CtrlShiftF1 &&
                prefs.hotkey <= Shortcut.CtrlShiftF12)
            {
                // Each hotkey branch sets the checkboxes before the dropdown. Selecting a digit
                // fires hotkeyDropdown_SelectedIndexChanged, which may force Ctrl on and disable
                // it.
                ctrlCheckbox.Checked = true;
                shiftCheckbox.Checked = true;

                // Decodes the hotkey by its offset inside a run of consecutive Shortcut members.
                // "F1" is selected first to get its index, then the offset is added. For example,
                // CtrlShiftF3 is CtrlShiftF1 plus 2, giving index 0 + 2, the "F3" item.
                hotkeyDropdown.SelectedItem = "F1";
                hotkeyDropdown.SelectedIndex = hotkeyDropdown.SelectedIndex + ((int)prefs.hotkey - (int)Shortcut.CtrlShiftF1);
            }
            else if (prefs.hotkey >= Shortcut.CtrlShift0 &&
                (prefs.hotkey <= Shortcut.CtrlShift9))
            {
                ctrlCheckbox.Checked = true;
                shiftCheckbox.Checked = true;

                // Digits start at index 12, where "0" sits. For example, CtrlShift5 gives 12 + 5 =
                // 17, the "5" item, and the change handler then locks the Ctrl checkbox on.
                hotkeyDropdown.SelectedItem = "0";
                hotkeyDropdown.SelectedIndex = hotkeyDropdown.SelectedIndex + ((int)prefs.hotkey - (int)Shortcut.CtrlShift0);
            }
            else if (prefs.hotkey >= Shortcut.CtrlF1 &&
                prefs.hotkey <= Shortcut.CtrlF12)
            {
                ctrlCheckbox.Checked = true;
                shiftCheckbox.Checked = false;

                hotkeyDropdown.SelectedItem = "F1";
                hotkeyDropdown.SelectedIndex = hotkeyDropdown.SelectedIndex + ((int)prefs.hotkey - (int)Shortcut.CtrlF1);
            }
            else if (prefs.hotkey >= Shortcut.Ctrl0 &&
                (prefs.hotkey <= Shortcut.Ctrl9))
            {
                ctrlCheckbox.Checked = true;
                shiftCheckbox.Checked = false;

                hotkeyDropdown.SelectedItem = "0";
                hotkeyDropdown.SelectedIndex = hotkeyDropdown.SelectedIndex + ((int)prefs.hotkey - (int)Shortcut.Ctrl0);
            }
            else if (prefs.hotkey >= Shortcut.ShiftF1 && prefs.hotkey <= Shortcut.ShiftF12)
            {
                ctrlCheckbox.Checked = false;
                shiftCheckbox.Checked = true;

                hotkeyDropdown.SelectedItem = "F1";
                hotkeyDropdown.SelectedIndex = hotkeyDropdown.SelectedIndex + ((int)prefs.hotkey - (int)Shortcut.ShiftF1);
            }
            else if (prefs.hotkey >= Shortcut.F1 && prefs.hotkey <= Shortcut.F12)
            {
                ctrlCheckbox.Checked = false;
                shiftCheckbox.Checked = false;

                hotkeyDropdown.SelectedItem = "F1";
                hotkeyDropdown.SelectedIndex = hotkeyDropdown.SelectedIndex + ((int)prefs.hotkey - (int)Shortcut.F1);
            }

            // Each assignment selects the matching item and fires NewKeySelected. If two stored
            // keys share a letter, the later line clears the earlier dropdown. A standard
            // calculation loaded below with the same letter likewise clears these dropdowns.
            quitKeyDropdown.SelectedItem = prefs.quitKey;
            lockKeyDropdown.SelectedItem = prefs.lockKey;
            hideKeyDropdown.SelectedItem = prefs.hideKey;
            clearKeyDropdown.SelectedItem = prefs.clearKey;
            getMemoryKeyDropdown.SelectedItem = prefs.getMemoryKey;
            storeMemoryKeyDropdown.SelectedItem = prefs.storeMemoryKey;
            clearMemoryKeyDropdown.SelectedItem = prefs.clearMemoryKey;
            
            // Initialize display precision
            precisionDropdown.SelectedIndex = prefs.precision;

            // Initialize std calcs
            int key = 0;
            // ListDictionary enumerates in insertion order. The first ten entries fill slots 1 to
            // 10 and any further ones are not shown. Keys are upper-cased so they match the "A" to
            // "Z" items.
            foreach (DictionaryEntry entry in prefs.standardCalculations)
            {
                stdCalcKey[key].SelectedItem = entry.Key.ToString().ToUpper();
                stdCalcText[key].Text = entry.Value.ToString();
                key++;

                if (key >= stdCalcKey.Length)
                    break;
            }
            // Blanks every slot the dictionary did not reach. With an empty dictionary, all ten
            // are cleared. Selecting "" makes NewKeySelected return at once.
            for (; key < stdCalcKey.Length; key++)
            {
                stdCalcKey[key].SelectedItem = "";
                stdCalcText[key].Text = "";
            }

        }

        /// <summary>
        /// The delay as stored in prefs, ranging from 1.0 to 10.0 when set through the slider
        /// (position divided by 10).
        /// </summary>
        public double HideDelay
        {
            get
            {
                return prefs.hideDelay;
            }
        }

        /// <summary>
        /// The delay the slider gives at its far right, labelled "Forever": Maximum 100 / 10.0 =
        /// 10.0. Callers can compare HideDelay against it.
        /// </summary>
        public double ForeverDelay
        {
            get
            {
                return hideDelaySlider.Maximum / 10.0;
            }
        }

        public int Transparency
        {
            get
            {
                return prefs.transparency;
            }
        }

        /// <summary>
        /// One of "topleft", "topright", "center", "bottomleft" or "bottomright" when set through
        /// this dialog.
        /// </summary>
        public string ScreenLocation
        {
            get
            {
                return prefs.screenLocation;
            }
        }

        /// <summary>
        /// A Shortcut from the ranges okButton_Click can build: F1 to F12 alone or with Shift, Ctrl
        /// or Ctrl+Shift, or a digit with Ctrl or Ctrl+Shift.
        /// </summary>
        public Shortcut Hotkey
        {
            get
            {
                return prefs.hotkey;
            }
        }

        public bool ClearOnHide
        {
            get
            {
                return prefs.clearOnHide;
            }
        }

        public bool ShowTaskbarIcon
        {
            get
            {
                return prefs.showTaskbarIcon;
            }
        }

        public int Precision
        {
            get
            {
                return prefs.precision;
            }
        }

        /// <summary>
        /// Rebuilt whenever prefs.precision changes, so it always has as many '#' characters as
        /// Precision.
        /// </summary>
        public string PrecisionString
        {
            get
            {
                return precisionString;
            }
        }

        public int HistorySize
        {
            get
            {
                return prefs.historySize;
            }
        }

        /// <summary>
        /// Returns the same ListDictionary that okButton_Click clears and refills, so a caller
        /// holding it sees the next save's contents.
        /// </summary>
        public ListDictionary StandardCalculations
        {
            get
            {
                return prefs.standardCalculations;
            }
        }

        /// <summary>
        /// This and the other key properties require a non-null field, because Length is read
        /// first. An empty string means no key is bound to the action.
        /// </summary>
        public string QuitKey
        {
            get
            {
                if (prefs.quitKey.Length > 0)
                    return prefs.quitKey;
                return "";
            }
        }

        public string HideKey
        {
            get
            {
                if (prefs.hideKey.Length > 0)
                    return prefs.hideKey;
                return "";
            }
        }

        public string LockKey
        {
            get
            {
                if (prefs.lockKey.Length > 0)
                    return prefs.lockKey;
                return "";
            }
        }

        public string ClearKey
        {
            get
            {
                if (prefs.clearKey.Length > 0)
                    return prefs.clearKey;
                return "";
            }
        }

        public string StoreMemoryKey
        {
            get
            {
                if (prefs.storeMemoryKey.Length > 0)
                    return prefs.storeMemoryKey;
                return "";
            }
        }

        public string GetMemoryKey
        {
            get
            {
                if (prefs.getMemoryKey.Length > 0)
                    return prefs.getMemoryKey;
                return "";
            }
        }

        public string ClearMemoryKey
        {
            get
            {
                if (prefs.clearMemoryKey.Length > 0)
                    return prefs.clearMemoryKey;
                return "";
            }
        }

        public bool CalculateImmediately
        {
            get
            {
                return prefs.calculateImmediately;
            }
        }

        /// <summary>
        /// One of "never", "onshow", "onhide" or "always". The dropdown indices 0 to 3 map to
        /// these.
        /// </summary>
        public string FadeEffect
        {
            get
            {
                return prefs.fadeEffect;
            }
        }

        public bool HideOnCopy
        {
            get
            {
                return prefs.hideOnCopy;
            }
        }

        /// <summary>
        /// Items at index 12 and above are digits. okButton_Click builds digit shortcuts only when
        /// Ctrl is checked, so Ctrl is forced on and locked. Choosing an F key unlocks it again but
        /// leaves it checked.
        /// </summary>
        private void hotkeyDropdown_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (hotkeyDropdown.SelectedIndex >= 12)
            {
                ctrlCheckbox.Checked = true;
                ctrlCheckbox.Enabled = false;
            }
            else
            {
                ctrlCheckbox.Enabled = true;
            }
        }

        /// <summary>
        /// Opens the link shown in the label through the shell's default handler for the URL.
        /// </summary>
        private void webLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://www.vendor.example");
        }

        private void mailLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Uses the mailto scheme, so the shell opens the default mail client.
            Process.Start("mailto:info@vendor.example");
        }

        /// <summary>
        /// Runs before the dialog closes, since okButton's DialogResult is OK. It writes every
        /// control into prefs, rebuilds precisionString, saves the file, then raises Changed.
        /// Cancel never reaches this code, so prefs and the file stay as they were.
        /// </summary>
        private void okButton_Click(object sender, System.EventArgs e)
        {
            Shortcut newHotkey = Shortcut.None;
            
            // Reverses the scaling in InitializeData. For example, slider 60 is stored as 6.0.
            prefs.hideDelay = hideDelaySlider.Value / 10.0;

            prefs.transparency = transparencySlider.Value;

            prefs.clearOnHide = clearInputCheckbox.Checked;

            prefs.showTaskbarIcon = showTaskbarIconCheckbox.Checked;

            prefs.calculateImmediately = calculateImmediatelyCheckbox.Checked;

            prefs.hideOnCopy = hideOnCopyCheckbox.Checked;

            // The five radio buttons share groupBox1, so at most one is checked. If none were, the
            // previous location would be kept.
            if (topLeftButton.Checked == true)
                prefs.screenLocation = "topleft";
            else if (topRightButton.Checked == true)
                prefs.screenLocation = "topright";
            else if (centerButton.Checked == true)
                prefs.screenLocation = "center";
            else if (bottomLeftButton.Checked == true)
                prefs.screenLocation = "bottomleft";
            else if (bottomRightButton.Checked == true)
                prefs.screenLocation = "bottomright";

            // Indices follow the dropdown items from "Never fade" to "Always fade". Any other
            // index leaves the old value.
            switch(fadeEffectDropdown.SelectedIndex)
            {
                case 0:
                    prefs.fadeEffect = "never";
                    break;
                case 1:
                    prefs.fadeEffect = "onshow";
                    break;
                case 2:
                    prefs.fadeEffect = "onhide";
                    break;
                case 3:
                    prefs.fadeEffect = "always";
                    break;
            }

            // Encodes the hotkey as the first member of the matching run plus the item's offset
            // from "F1" or "0". For example, Ctrl with "7" at index 19 gives Ctrl0 + 19 - 12 =
            // Ctrl7. Ctrl+Shift with "F3" at index 2 gives CtrlShiftF1 + 2 - 0.
            if (ctrlCheckbox.Checked == true)
            {
                if (shiftCheckbox.Checked == true)
                {
                    if (hotkeyDropdown.SelectedItem.ToString()[0] == 'F')
                        newHotkey = (Shortcut)((int)Shortcut.CtrlShiftF1 + hotkeyDropdown.SelectedIndex - hotkeyDropdown.Items.IndexOf("F1"));
                    else
                        newHotkey = (Shortcut)((int)Shortcut.CtrlShift0 + hotkeyDropdown.SelectedIndex - hotkeyDropdown.Items.IndexOf("0"));
                }
                else
                {
                    if (hotkeyDropdown.SelectedItem.ToString()[0] == 'F')
                        newHotkey = (Shortcut)((int)Shortcut.CtrlF1 + hotkeyDropdown.SelectedIndex - hotkeyDropdown.Items.IndexOf("F1"));
                    else
                        newHotkey = (Shortcut)((int)Shortcut.Ctrl0 + hotkeyDropdown.SelectedIndex - hotkeyDropdown.Items.IndexOf("0"));
                }
            }
            else if (shiftCheckbox.Checked == true)
            {
                // Digits have no Shift-only or plain form here, so those choices leave newHotkey
                // as None.
                if (hotkeyDropdown.SelectedItem.ToString()[0] == 'F')
                    newHotkey = (Shortcut)((int)Shortcut.ShiftF1 + hotkeyDropdown.SelectedIndex - hotkeyDropdown.Items.IndexOf("F1"));
            }
            else
            {
                if (hotkeyDropdown.SelectedItem.ToString()[0] == 'F')
                    newHotkey = (Shortcut)((int)Shortcut.F1 + hotkeyDropdown.SelectedIndex - hotkeyDropdown.Items.IndexOf("F1"));
            }

            // None means no shortcut could be built, so the stored hotkey stays unchanged rather
            // than being cleared.
            if (newHotkey != Shortcut.None)
                prefs.hotkey = newHotkey;

            // The key lists use the DropDownList style, so SelectedItem is one of the listed
            // strings, "" included.
            prefs.quitKey = quitKeyDropdown.SelectedItem.ToString();
            prefs.lockKey = lockKeyDropdown.SelectedItem.ToString();
            prefs.hideKey = hideKeyDropdown.SelectedItem.ToString();
            prefs.clearKey = clearKeyDropdown.SelectedItem.ToString();
            prefs.getMemoryKey = getMemoryKeyDropdown.SelectedItem.ToString();
            prefs.storeMemoryKey = storeMemoryKeyDropdown.SelectedItem.ToString();
            prefs.clearMemoryKey = clearMemoryKeyDropdown.SelectedItem.ToString();

            // Precision equals the item index, because item n reads "n digits". Index 4 therefore
            // stores 4 and gives "0.####".
            prefs.precision = precisionDropdown.SelectedIndex;
            // update precision string
            precisionString = "0.";
            for (int i = 0; i < prefs.precision; i++)
                precisionString += "#";

            // Store standard calculations
            prefs.standardCalculations.Clear();
            // Rebuilds the dictionary from scratch. A slot is skipped when its key or text is
            // empty. When two slots share a key, only the lower slot is kept, because Contains
            // rejects the second. Keys are read from Text and upper-cased.
            for (int i = 0; i < stdCalcKey.Length; i++)
            {
                if (stdCalcKey[i].Text != "" && stdCalcText[i].Text != "" && !prefs.standardCalculations.Contains(stdCalcKey[i].Text.ToUpper()))
                    prefs.standardCalculations.Add(stdCalcKey[i].Text.ToUpper(), stdCalcText[i].Text);
            }
            
            // Save preferences
            string strBasePath = Application.UserAppDataPath.Substring(0, Application.UserAppDataPath.LastIndexOf(Path.DirectorySeparatorChar));
            string strFile = strBasePath + Path.DirectorySeparatorChar + "CalqPrefs_1_3_1.xml";
            // FileMode.Create replaces any existing file. The path is the same one the constructor
            // reads.
            Stream stream = new FileStream(strFile, FileMode.Create);
            try
            {
                IFormatter formatter = new SoapFormatter();
                formatter.Serialize(stream, prefs);
            }
            finally
            {
                // Closing in finally releases the file even if Serialize throws. The exception
                // then propagates and Changed is not raised.
                if (stream != null)
                    stream.Close();
            }

            // Tell the world what's happened.
            OnChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Keeps each key bound to at most one action. Any other dropdown holding the same item is
        /// reset to "". The "" item binds no key, so choosing it takes nothing off the others.
        /// </summary>
        private void NewKeySelected(System.Windows.Forms.ComboBox dropdown)
        {
            // The cast makes this a string comparison. The comparisons below use object
            // references, which works because equal string literals in the item lists are interned
            // and so are the same object.
            if ((string)dropdown.SelectedItem == "")
                return;
            // Resetting another dropdown fires its own handler. That call returns at the first
            // check, because the newly selected item is "".
            if (dropdown != clearKeyDropdown && clearKeyDropdown.SelectedItem == dropdown.SelectedItem)
                clearKeyDropdown.SelectedItem = "";
            if (dropdown != hideKeyDropdown && hideKeyDropdown.SelectedItem == dropdown.SelectedItem)
                hideKeyDropdown.SelectedItem = "";
            if (dropdown != lockKeyDropdown && lockKeyDropdown.SelectedItem == dropdown.SelectedItem)
                lockKeyDropdown.SelectedItem = "";
            if (dropdown != quitKeyDropdown && quitKeyDropdown.SelectedItem == dropdown.SelectedItem)
                quitKeyDropdown.SelectedItem = "";
            if (dropdown != getMemoryKeyDropdown && getMemoryKeyDropdown.SelectedItem == dropdown.SelectedItem)
                getMemoryKeyDropdown.SelectedItem = "";
            if (dropdown != storeMemoryKeyDropdown && storeMemoryKeyDropdown.SelectedItem == dropdown.SelectedItem)
                storeMemoryKeyDropdown.SelectedItem = "";
            if (dropdown != clearMemoryKeyDropdown && clearMemoryKeyDropdown.SelectedItem == dropdown.SelectedItem)
                clearMemoryKeyDropdown.SelectedItem = "";

            // A standard calculation that loses its key also loses its text, so okButton_Click
            // will not save a half-empty slot. These lists have no "Escape" or "Delete", so only
            // letters can collide here.
            for (int i = 0; i < stdCalcKey.Length; i++)
            {
                if (dropdown != stdCalcKey[i] && stdCalcKey[i].SelectedItem == dropdown.SelectedItem)
                {
                    stdCalcKey[i].SelectedItem = "";
                    stdCalcText[i].Text = "";
                }
            }
        }

        /// <summary>
        /// Every key dropdown's handler does the same thing, passing itself as the sender.
        /// NewKeySelected uses it to skip clearing its own selection.
        /// </summary>
        private void clearKeyDropdown_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            NewKeySelected((ComboBox)sender);
        }

        private void quitKeyDropdown_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            NewKeySelected((ComboBox)sender);
        }

        private void hideKeyDropdown_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            NewKeySelected((ComboBox)sender);
        }

        private void lockKeyDropdown_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            NewKeySelected((ComboBox)sender);
        }

        private void storeMemoryKeyDropdown_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            NewKeySelected((ComboBox)sender);
        }

        private void getMemoryKeyDropdown_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            NewKeySelected((ComboBox)sender);
        }

        private void clearMemoryKeyDropdown_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            NewKeySelected((ComboBox)sender);
        }

        private void stdCalcKey1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            NewKeySelected((ComboBox)sender);
        }

        private void stdCalcKey2_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            NewKeySelected((ComboBox)sender);
        }

        private void stdCalcKey3_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            NewKeySelected((ComboBox)sender);
        }

        private void stdCalcKey4_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            NewKeySelected((ComboBox)sender);
        }

        private void stdCalcKey5_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            NewKeySelected((ComboBox)sender);
        }

        private void stdCalcKey6_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            NewKeySelected((ComboBox)sender);
        }

        private void stdCalcKey7_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            NewKeySelected((ComboBox)sender);
        }

        private void stdCalcKey8_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            NewKeySelected((ComboBox)sender);
        }

        private void stdCalcKey9_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            NewKeySelected((ComboBox)sender);
        }

        private void stdCalcKey10_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            NewKeySelected((ComboBox)sender);
        }

        /// <summary>
        /// Saved and read as a whole with SoapFormatter, which requires [Serializable]. Its field
        /// names and types make up the file format. Changing them can stop an existing file from
        /// loading, which sends the constructor to its defaults.
        /// </summary>
        [Serializable]
        private class PreferenceData
        {
            public Shortcut hotkey;
            public double hideDelay;
            public int transparency;
            public string screenLocation;
            public bool clearOnHide;
            public bool showTaskbarIcon;
            public ListDictionary standardCalculations;
            public int historySize;
            public string quitKey;
            public string clearKey;
            public string hideKey;
            public string lockKey;
            public string storeMemoryKey;
            public string getMemoryKey;
            public string clearMemoryKey;
            public bool calculateImmediately;
            public string fadeEffect;
            public bool hideOnCopy;
            public int precision;
        }
        /// <summary>
        /// Shared by the constructor, InitializeData, okButton_Click and every property. It is
        /// replaced only in the constructor; after that it is only modified in place.
        /// </summary>
        private PreferenceData prefs;

        // Changed event
        public event ChangedEventHandler Changed;
        /// <summary>
        /// Raised once after each OK, after the file has been written. Subscribers then read the
        /// new values through the properties.
        /// </summary>
        protected virtual void OnChanged(System.EventArgs e)
        {
            if (Changed != null)
            {
                Changed(this, e);
            }
        }
	}
}
