/*
 * Lets the user pick a phone type and opens the screen for each group of lock-action settings.
 * GetInstance keeps one form at a time. Each button and menu item first calls AutoSave. Only when
 * the selected type differs from Settings.PhoneType does AutoSave store the new type, derive flag
 * and timer defaults from a per-type switch, and persist them. The target form is then given this
 * form's Owner (except on Previous), initialised and shown, and this one is hidden. Init runs from
 * the constructor and on every InitAndShow; it marks the lock action active and reselects the
 * stored type.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace TouchLockAction
{
    /// <summary>
    /// Hub for the lock action settings. Every navigation saves the phone type first, then shows
    /// the target screen and hides this one.
    /// </summary>
    public class IndexForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private MainMenu mainMenu1;
        private SmartControl.SmartButton buttonTAPI;
        private SmartControl.SmartButton buttonClock;
        private SmartControl.SmartButton buttonGSensor;
        private SmartControl.SmartButton buttonNavSensor;
        private SmartControl.SmartButton buttonOther;
        private SmartControl.SmartButton buttonSIP;
        private SmartControl.SmartButton buttonLightSensor;
        private SmartControl.SmartButton buttonStylusSensor;
        private SmartControl.SmartButton buttonKeyboard;
        private MenuItem menuItemPrevious;
        private MenuItem menuItemNext;
        private DomainUpDown domainUpDownPhoneType;
        private SmartControl.SmartButton buttonProximitySensor;

        /// <summary>
        /// One live instance. OnFormInstanceClosed resets it to null, so a closed form is never
        /// handed out again.
        /// </summary>
        static IndexForm instance = null;

        /// <summary>
        /// Frees designer components only when disposing is true, then defers to the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Properties not set in code come from resources via ApplyResources. The 192 DPI design
        /// base with Dpi scaling halves sizes on a 96 DPI device. ControlBox is false, so leaving
        /// the screen goes through the menu items and buttons.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IndexForm));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItemPrevious = new System.Windows.Forms.MenuItem();
            this.menuItemNext = new System.Windows.Forms.MenuItem();
            this.buttonTAPI = new SmartControl.SmartButton();
            this.buttonClock = new SmartControl.SmartButton();
            this.buttonGSensor = new SmartControl.SmartButton();
            this.buttonNavSensor = new SmartControl.SmartButton();
            this.buttonOther = new SmartControl.SmartButton();
            this.buttonSIP = new SmartControl.SmartButton();
            this.buttonLightSensor = new SmartControl.SmartButton();
            this.buttonStylusSensor = new SmartControl.SmartButton();
            this.buttonKeyboard = new SmartControl.SmartButton();
            this.domainUpDownPhoneType = new System.Windows.Forms.DomainUpDown();
            this.buttonProximitySensor = new SmartControl.SmartButton();
            this.SuspendLayout();
            //
            // mainMenu1
            //
            this.mainMenu1.MenuItems.Add(this.menuItemPrevious);
            this.mainMenu1.MenuItems.Add(this.menuItemNext);
            //
            // menuItemPrevious
            //
            resources.ApplyResources(this.menuItemPrevious, "menuItemPrevious");
            this.menuItemPrevious.Click += new System.EventHandler(this.menuItemPrevious_Click);
            //
            // menuItemNext
            //
            resources.ApplyResources(this.menuItemNext, "menuItemNext");
            this.menuItemNext.Click += new System.EventHandler(this.menuItemNext_Click);
            //
            // buttonTAPI
            //
            resources.ApplyResources(this.buttonTAPI, "buttonTAPI");
            this.buttonTAPI.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.buttonTAPI.ForeColor = System.Drawing.Color.White;
            this.buttonTAPI.Name = "buttonTAPI";
            this.buttonTAPI.Click += new System.EventHandler(this.buttonTAPI_Click);
            //
            // buttonClock
            //
            resources.ApplyResources(this.buttonClock, "buttonClock");
            this.buttonClock.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.buttonClock.ForeColor = System.Drawing.Color.White;
            this.buttonClock.Name = "buttonClock";
            this.buttonClock.Click += new System.EventHandler(this.buttonClock_Click);
            //
            // buttonGSensor
            //
            resources.ApplyResources(this.buttonGSensor, "buttonGSensor");
            this.buttonGSensor.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.buttonGSensor.ForeColor = System.Drawing.Color.White;
            this.buttonGSensor.Name = "buttonGSensor";
            this.buttonGSensor.Click += new System.EventHandler(this.buttonGSensor_Click);
            //
            // buttonNavSensor
            //
            resources.ApplyResources(this.buttonNavSensor, "buttonNavSensor");
            this.buttonNavSensor.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.buttonNavSensor.ForeColor = System.Drawing.Color.White;
            this.buttonNavSensor.Name = "buttonNavSensor";
            this.buttonNavSensor.Click += new System.EventHandler(this.buttonNavSensor_Click);
            //
            // buttonOther
            //
            resources.ApplyResources(this.buttonOther, "buttonOther");
            this.buttonOther.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.buttonOther.ForeColor = System.Drawing.Color.White;
            this.buttonOther.Name = "buttonOther";
            this.buttonOther.Click += new System.EventHandler(this.buttonOther_Click);
            //
            // buttonSIP
            //
            resources.ApplyResources(this.buttonSIP, "buttonSIP");
            this.buttonSIP.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.buttonSIP.ForeColor = System.Drawing.Color.White;
            this.buttonSIP.Name = "buttonSIP";
            this.buttonSIP.Click += new System.EventHandler(this.buttonSIP_Click);
            //
            // buttonLightSensor
            //
            resources.ApplyResources(this.buttonLightSensor, "buttonLightSensor");
            this.buttonLightSensor.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.buttonLightSensor.ForeColor = System.Drawing.Color.White;
            this.buttonLightSensor.Name = "buttonLightSensor";
            this.buttonLightSensor.Click += new System.EventHandler(this.buttonLightSensor_Click);
            //
            // buttonStylusSensor
            //
            resources.ApplyResources(this.buttonStylusSensor, "buttonStylusSensor");
            this.buttonStylusSensor.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.buttonStylusSensor.ForeColor = System.Drawing.Color.White;
            this.buttonStylusSensor.Name = "buttonStylusSensor";
            this.buttonStylusSensor.Click += new System.EventHandler(this.buttonStylusSensor_Click);
            //
            // buttonKeyboard
            //
            resources.ApplyResources(this.buttonKeyboard, "buttonKeyboard");
            this.buttonKeyboard.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.buttonKeyboard.ForeColor = System.Drawing.Color.White;
            this.buttonKeyboard.Name = "buttonKeyboard";
            this.buttonKeyboard.Click += new System.EventHandler(this.buttonKeyboard_Click);
            //
            // domainUpDownPhoneType
            //
            resources.ApplyResources(this.domainUpDownPhoneType, "domainUpDownPhoneType");
            this.domainUpDownPhoneType.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.domainUpDownPhoneType.ForeColor = System.Drawing.Color.White;
            this.domainUpDownPhoneType.Name = "domainUpDownPhoneType";
            //
            // buttonProximitySensor
            //
            resources.ApplyResources(this.buttonProximitySensor, "buttonProximitySensor");
            this.buttonProximitySensor.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.buttonProximitySensor.ForeColor = System.Drawing.Color.White;
            this.buttonProximitySensor.Name = "buttonProximitySensor";
            this.buttonProximitySensor.Click += new System.EventHandler(this.buttonProximitySensor_Click);
            //
            // IndexForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.Black;
            this.ControlBox = false;
            this.Controls.Add(this.buttonProximitySensor);
            this.Controls.Add(this.domainUpDownPhoneType);
            this.Controls.Add(this.buttonKeyboard);
            this.Controls.Add(this.buttonStylusSensor);
            this.Controls.Add(this.buttonLightSensor);
            this.Controls.Add(this.buttonSIP);
            this.Controls.Add(this.buttonOther);
            this.Controls.Add(this.buttonNavSensor);
            this.Controls.Add(this.buttonGSensor);
            this.Controls.Add(this.buttonClock);
            this.Controls.Add(this.buttonTAPI);
            this.ForeColor = System.Drawing.Color.White;
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "IndexForm";
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        public IndexForm()
        {
            // Must run first, because the phone type list is filled into the created control and
            // Init then selects from it.
            InitializeComponent();

            // Item order matters. Settings.PhoneType is 1-based and maps to index PhoneType - 1,
            // so "3 ..." at index 2 is phone type 3. Reordering or inserting items changes which
            // defaults AutoSave applies.
            this.domainUpDownPhoneType.Items.Add("1 Other");
            this.domainUpDownPhoneType.Items.Add("2 HTC Diamond");
            this.domainUpDownPhoneType.Items.Add("3 HTC Touch Pro (XDA Raphael)");
            this.domainUpDownPhoneType.Items.Add("4 HTC Touch HD (XDA Blackstone)");
            this.domainUpDownPhoneType.Items.Add("5 HTC Diamond2 (XDA Topaz)");
            this.domainUpDownPhoneType.Items.Add("6 HTC Touch Pro2 (XDA Rhodium)");
            this.domainUpDownPhoneType.Items.Add("7 HTC HD2 (XDA Leo)");
            // Eight entries, matching cases 1 to 8 of the switch in AutoSave.
            this.domainUpDownPhoneType.Items.Add("8 Samsung SDK compatible");

            // Runs after the list is filled, since Init selects an entry by index.
            Init();
        }

        /// <summary>
        /// Runs on every InitAndShow, so reopening this screen reselects the stored phone type and
        /// drops any selection that was not saved.
        /// </summary>
        private void Init()
        {
            // When this screen is made visible, TouchLockAction should be active
            Actions.TouchLockActionActive(true);

            // Assumes Settings.PhoneType is within 1..8, the range of the list above.
            this.domainUpDownPhoneType.SelectedIndex = Settings.PhoneType - 1;
        }

        /// <summary>
        /// Initialize and show the form
        /// </summary>
        public void InitAndShow()
        {
            // Init runs before Show, so the list already shows the stored type when the form
            // appears.
            Init();
            this.Show();
        }

        public static IndexForm GetInstance()
        {
            if (instance == null)
            {
                // The constructor fills the list and runs Init once; callers still go through
                // InitAndShow to display the form.
                instance = new IndexForm();
                instance.Closed += new System.EventHandler(OnFormInstanceClosed);
            }
            return instance;
        }

        private static void OnFormInstanceClosed(object sender, EventArgs args)
        {
            instance = null;
        }
        
        /// <summary>
        /// Defaults are applied only when the phone type changed. Otherwise nothing is written, so
        /// values edited on detail screens survive the AutoSave call made on every navigation.
        /// </summary>
        private void AutoSave()
        {
            Log.Debug("AutoSave()");

            try
            {
                // Index 0 gives type 1. With nothing selected, SelectedIndex is -1, giving 0; no
                // case below matches, so every flag stays false as for type 1, and 0 is stored.
                int phoneType = this.domainUpDownPhoneType.SelectedIndex + 1;
                // Example: the stored type is 3 and the user picks index 6, so phoneType is 7 and
                // differs. The switch sets only useOrientation, giving CmdOrientationTime 5000,
                // UnlockOnLightSensorTime 1500 and CapacitiveToggleTime 0. UseSlider, UseStylus,
                // UseProximity and UseZoombar are all stored false.
                if (phoneType != Settings.PhoneType)
                {
                    // Assigned before the defaults are derived. If a later step throws, the new
                    // type is already set, but the defaults and Settings.AutoSave are skipped.
                    Settings.PhoneType = phoneType;
                    bool useSlider = false;
                    bool useStylus = false;
                    bool useCapacitive = false;
                    bool useOrientation = false;
                    bool useZoombar = false;
                    bool useProximity = false;
                    // All flags start false, so a type without a case gets the same defaults as
                    // type 1.
                    switch (phoneType)
                    {
                        // Type 1 keeps every flag false, so all three timers below become 0.
                        case 1: // Other
                            useSlider = false;
                            useStylus = false;
                            useCapacitive = false;
                            useOrientation = false;
                            useZoombar = false;
                            useProximity = false;
                            break;
                        // Types 2 and 3 are the only ones with useCapacitive set. Type 3 adds the
                        // slider to type 2's flags.
                        case 2: // HTC Diamond
                            useSlider = false;
                            useStylus = true;
                            useCapacitive = true;
                            useOrientation = true;
                            useZoombar = false;
                            useProximity = false;
                            break;
                        case 3: // HTC Touch Pro
                            useSlider = true;
                            useStylus = true;
                            useCapacitive = true;
                            useOrientation = true;
                            useZoombar = false;
                            useProximity = false;
                            break;
                        // Type 4 keeps the stylus and orientation of type 2 but drops capacitive.
                        case 4: // HTC Touch HD
                            useSlider = false;
                            useStylus = true;
                            useCapacitive = false;
                            useOrientation = true;
                            useZoombar = false;
                            useProximity = false;
                            break;
                        // Type 5 is type 4 plus the zoombar, and type 6 adds the slider on top of
                        // type 5.
                        case 5: // HTC Diamond2
                            useSlider = false;
                            useStylus = true;
                            useCapacitive = false;
                            useOrientation = true;
                            useZoombar = true;
                            useProximity = false;
                            break;
                        case 6: // HTC Touch Pro2
                            useSlider = true;
                            useStylus = true;
                            useCapacitive = false;
                            useOrientation = true;
                            useZoombar = true;
                            useProximity = false;
                            break;
                        // Type 7 sets only orientation, so it gets the orientation timers but
                        // stores UseStylus false.
                        case 7: // HTC HD2
                            useSlider = false;
                            useStylus = false;
                            useCapacitive = false;
                            useOrientation = true;
                            useZoombar = false;
                            useProximity = false;
                            break;
                        // Type 8 is the only type with useProximity set.
                        case 8: // Samsung SDK compatible
                            useSlider = false;
                            useStylus = false;
                            useCapacitive = false;
                            useOrientation = false;
                            useZoombar = false;
                            useProximity = true;
                            break;
                    }
                    // Slider, stylus, proximity and zoombar are stored directly. Orientation and
                    // capacitive only choose the timer values below.
                    Settings.UseSlider = useSlider;
                    Settings.UseStylus = useStylus;
                    Settings.UseProximity = useProximity;
                    // Orientation and proximity share both timers: 0 when neither is used,
                    // otherwise 5000 and 1500. For example, type 8 (proximity only) still gets
                    // CmdOrientationTime 5000.
                    if (!useOrientation && !useProximity)
                    {
                        Settings.CmdOrientationTime = 0;
                        Settings.UnlockOnLightSensorTime = 0;
                    }
                    else
                    {
                        Settings.CmdOrientationTime = 5000;
                        Settings.UnlockOnLightSensorTime = 1500;
                    }
                    // Either capacitive or zoombar enables the toggle time. Type 4 (neither) gets
                    // 0, and type 5 (zoombar only) gets 3000.
                    if (!useCapacitive && !useZoombar)
                    {
                        Settings.CapacitiveToggleTime = 0;
                    }
                    else
                    {
                        Settings.CapacitiveToggleTime = 3000;
                    }
                    Settings.UseZoombar = useZoombar;

                    // Reached only on a type change. If this throws, the values already assigned
                    // stay in Settings and the error goes to Actions.Error.
                    Settings.AutoSave();
                }
            }
            catch (Exception e)
            {
                Actions.Error("Error in AutoSave: " + e.Message);
            }
        }

        /// <summary>
        /// Saving first puts any defaults from a phone type change into Settings before the detail
        /// screen is initialised. The owner is passed on before showing it.
        /// </summary>
        private void buttonLightSensor_Click(object sender, EventArgs e)
        {
            AutoSave();
            LightSensorForm.GetInstance().Owner = this.Owner;
            LightSensorForm.GetInstance().InitAndShow();
            this.Hide();
        }

        /// <summary>
        /// Same order as the light sensor handler: save, pass Owner, InitAndShow, then hide.
        /// </summary>
        private void buttonStylusSensor_Click(object sender, EventArgs e)
        {
            AutoSave();
            StylusForm.GetInstance().Owner = this.Owner;
            StylusForm.GetInstance().InitAndShow();
            this.Hide();
        }

        /// <summary>
        /// Saving here means a new phone type's orientation timers are in Settings before the
        /// orientation screen loads them.
        /// </summary>
        private void buttonGSensor_Click(object sender, EventArgs e)
        {
            AutoSave();
            OrientationForm.GetInstance().Owner = this.Owner;
            OrientationForm.GetInstance().InitAndShow();
            this.Hide();
        }

        /// <summary>
        /// A type change also sets CapacitiveToggleTime before the capacitive screen is
        /// initialised.
        /// </summary>
        private void buttonNavSensor_Click(object sender, EventArgs e)
        {
            AutoSave();
            CapacitiveForm.GetInstance().Owner = this.Owner;
            CapacitiveForm.GetInstance().InitAndShow();
            this.Hide();
        }

        private void buttonKeyboard_Click(object sender, EventArgs e)
        {
            AutoSave();
            KeyboardForm.GetInstance().Owner = this.Owner;
            KeyboardForm.GetInstance().InitAndShow();
            this.Hide();
        }

        private void buttonClock_Click(object sender, EventArgs e)
        {
            AutoSave();
            ClockSettingsForm.GetInstance().Owner = this.Owner;
            ClockSettingsForm.GetInstance().InitAndShow();
            this.Hide();
        }

        private void buttonTAPI_Click(object sender, EventArgs e)
        {
            AutoSave();
            TAPIForm.GetInstance().Owner = this.Owner;
            TAPIForm.GetInstance().InitAndShow();
            this.Hide();
        }

        private void buttonSIP_Click(object sender, EventArgs e)
        {
            AutoSave();
            SIPForm.GetInstance().Owner = this.Owner;
            SIPForm.GetInstance().InitAndShow();
            this.Hide();
        }

        private void buttonOther_Click(object sender, EventArgs e)
        {
            AutoSave();
            OtherSettingsForm.GetInstance().Owner = this.Owner;
            OtherSettingsForm.GetInstance().InitAndShow();
            this.Hide();
        }

        /// <summary>
        /// Unlike the other handlers, this one passes no Owner to TouchLockActionForm before
        /// showing it.
        /// </summary>
        private void menuItemPrevious_Click(object sender, EventArgs e)
        {
            AutoSave();
            TouchLockActionForm.GetInstance().InitAndShow();
            this.Hide();
        }

        /// <summary>
        /// Next leads to the about screen; AutoSave runs here too, so a changed type applies its
        /// defaults before leaving.
        /// </summary>
        private void menuItemNext_Click(object sender, EventArgs e)
        {
            AutoSave();
            AboutBoxForm.GetInstance().Owner = this.Owner;
            AboutBoxForm.GetInstance().InitAndShow();
            this.Hide();
        }

        /// <summary>
        /// Type 8 is the only phone type whose defaults set UseProximity, which this screen then
        /// shows.
        /// </summary>
        private void buttonProximitySensor_Click(object sender, EventArgs e)
        {
            AutoSave();
            ProximityForm.GetInstance().Owner = this.Owner;
            ProximityForm.GetInstance().InitAndShow();
            this.Hide();
        }

    }
}
