/*
 * Builds the settings page of the Pu_Main form. Each control it needs is created, added to
 * PU_MainRongQi.Panel1, sized, positioned and subscribed to handlers that live in other parts of
 * the partial class. The left column (x 45 to 361) holds six mode radio buttons, an interval list
 * and six schedule rows, each pairing an HH:mm picker with an exercise list. A one-pixel divider
 * at x 390 separates it from the right column, which holds ten option check boxes, a masked
 * password box and label-based buttons. Many controls share one handler per kind, so those
 * handlers have only their sender argument to tell controls apart.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Xml;//有关Xml数据解析的命名空间
using DownloadMag;
using NewControl;

namespace GALNOFEN
{
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public partial class Pu_Main : Form
    {
        /// <summary>
        /// Precondition: PU_MainRongQi must already exist, because the first Add dereferences its
        /// Panel1; calling this earlier throws NullReferenceException. Each call builds a complete
        /// new set of controls and adds them to Panel1. A second call would therefore leave the
        /// first set in the panel, still wired to the same handlers. Because earlier additions are
        /// drawn on top, that older set would also sit above the new one. The method belongs once
        /// per form instance.
        /// </summary>
        private void InitControlUI()
        {
            // The fields assigned here are declared in another part of the partial class. Each
            // assignment replaces whatever instance the field held, so a reference taken to an
            // earlier instance no longer matches the field afterwards.
            this.pU_SportChangeLab = new NewControl.PU_Label(); //运动模式
            this.pU_ControlLab = new NewControl.PU_Label(); //家长控制
            // These six RadioButtons share one parent, Panel1, so WinForms treats them as a single
            // group together with any other RadioButton placed there. Checking one, by mouse or by
            // setting Checked in code, unchecks the one that was on. CheckedChanged is then raised
            // on both buttons, so pU_YuDongMoShi_CheckedChanged runs twice per switch: once for
            // the button turned off and once for the button turned on.
            this.pU_OFFICEBox = new System.Windows.Forms.RadioButton();//办公室白领
            this.pU_TimeJianGEBox = new System.Windows.Forms.RadioButton();//固定启动间隔时间
            this.pU_eighteenBox = new System.Windows.Forms.RadioButton();//18岁以下青少年
            this.pU_fourteenBox = new System.Windows.Forms.RadioButton();//14岁以下儿童
            this.pU_PlayerBox = new System.Windows.Forms.RadioButton();//游戏迷和工作狂
            this.pU_ZiDingYiBox = new System.Windows.Forms.RadioButton();//自定义启动
            // These ten PU_CheckBox options are independent of each other and all report to the
            // single handler pU_CheckBox16_CheckedChanged.
            this.pU_StopDelSportBox = new NewControl.PU_CheckBox();//禁止删除运动操
            this.pU_StopChangeSportBox = new NewControl.PU_CheckBox();//禁止修改运动模式
            this.pU_StopOutBox = new NewControl.PU_CheckBox();//禁止中途退出
            this.pU_OutNeedPWDBox = new NewControl.PU_CheckBox();//中途退出需要密码
            this.pU_UninsNeedPWDBox = new NewControl.PU_CheckBox();//卸载时需要密码
            this.pU_TimeToShutDBox = new NewControl.PU_CheckBox();//定时关机
            this.pU_OverTimeBox = new NewControl.PU_CheckBox();//晚间加班提醒
            this.pU_RecordTXTBox = new NewControl.PU_CheckBox();//记录家人运动日志
            this.pU_LetForgetBox = new NewControl.PU_CheckBox();//故意忘记管理密码
            this.pU_AutoStartBox = new NewControl.PU_CheckBox();//开机时自动启动
            this.pU_ReSetLab = new NewControl.PU_Label();//重置管理密码
            this.pU_ChuShiMiMaTiShiLab = new NewControl.PU_Label();//初始管理密码为:123456
            // These six DateTimePickers and the six ComboBoxes below form six schedule rows, with
            // the time at x 94 and the exercise list at x 153. dateTimePickerN and comboBoxN sit
            // on the same row; for example, dateTimePicker3 and comboBox3 are both at y 276.
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker3 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker4 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker5 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker6 = new System.Windows.Forms.DateTimePicker();
            this.pU_ChangePWDLab = new NewControl.PU_Label();//修改密码
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.comboBox3 = new System.Windows.Forms.ComboBox();
            this.comboBox4 = new System.Windows.Forms.ComboBox();
            this.comboBox5 = new System.Windows.Forms.ComboBox();
            this.comboBox6 = new System.Windows.Forms.ComboBox();
            this.pU_ChangeEmailLab = new NewControl.PU_Label();//修改邮箱
            this.pU_ViewRecordLab = new NewControl.PU_Label();//查看日志
            this.pU_ClearPWDLab = new NewControl.PU_Label();//清除密码
            this.pU_FindPWDLab = new NewControl.PU_Label();//找回密码
            this.pU_SureLab = new NewControl.PU_Label();//确认
            this.pU_ControlPwdLab = new NewControl.PU_Label();//管理密码
            this.PWDtextBox1 = new System.Windows.Forms.TextBox();//管理密码
            this.PU_FGELLab = new System.Windows.Forms.LinkLabel();//分割线
            // Despite the name, this is a ComboBox whose items are fixed interval strings, not a
            // time picker.
            this.PU_JianGeTimePicker = new System.Windows.Forms.ComboBox();//时间间隔
            // A DateTimePicker that is shown as an hour:minute spinner next to the
            // scheduled-shutdown option.
            this.PU_DingShiTimePicker = new System.Windows.Forms.DateTimePicker();
            // A System.Windows.Forms.Timer raises Tick on the UI thread, so
            // PU_ControlSavetimer_Tick can read and change these controls directly without
            // marshalling. The timer is created stopped.
            this.PU_ControlSavetimer = new System.Windows.Forms.Timer();




            // Add order decides overlap. In WinForms the control at index 0 of a Controls
            // collection is drawn on top, so controls added earlier here cover the ones added
            // later wherever their rectangles intersect. For example, pU_SureLab (added fifth)
            // covers pU_ViewRecordLab (added eighth), and PWDtextBox1 (added third) covers
            // pU_ChangeEmailLab (added ninth). Reordering these calls changes which of the
            // overlapping buttons receives clicks.
            this.PU_MainRongQi.Panel1.Controls.Add(this.PU_FGELLab);
            this.PU_MainRongQi.Panel1.Controls.Add(this.PU_JianGeTimePicker);
            this.PU_MainRongQi.Panel1.Controls.Add(this.PWDtextBox1);
            this.PU_MainRongQi.Panel1.Controls.Add(this.pU_ControlPwdLab);
            this.PU_MainRongQi.Panel1.Controls.Add(this.pU_SureLab);
            this.PU_MainRongQi.Panel1.Controls.Add(this.pU_FindPWDLab);
            this.PU_MainRongQi.Panel1.Controls.Add(this.pU_ClearPWDLab);
            this.PU_MainRongQi.Panel1.Controls.Add(this.pU_ViewRecordLab);
            this.PU_MainRongQi.Panel1.Controls.Add(this.pU_ChangeEmailLab);
            this.PU_MainRongQi.Panel1.Controls.Add(this.PU_DingShiTimePicker);
            this.PU_MainRongQi.Panel1.Controls.Add(this.comboBox6);
            this.PU_MainRongQi.Panel1.Controls.Add(this.comboBox5);
            this.PU_MainRongQi.Panel1.Controls.Add(this.comboBox4);
            this.PU_MainRongQi.Panel1.Controls.Add(this.comboBox3);
            this.PU_MainRongQi.Panel1.Controls.Add(this.comboBox2);
            this.PU_MainRongQi.Panel1.Controls.Add(this.comboBox1);
            this.PU_MainRongQi.Panel1.Controls.Add(this.pU_ChangePWDLab);
            this.PU_MainRongQi.Panel1.Controls.Add(this.dateTimePicker6);
            this.PU_MainRongQi.Panel1.Controls.Add(this.dateTimePicker5);
            this.PU_MainRongQi.Panel1.Controls.Add(this.dateTimePicker4);
            this.PU_MainRongQi.Panel1.Controls.Add(this.dateTimePicker3);
            this.PU_MainRongQi.Panel1.Controls.Add(this.dateTimePicker2);
            this.PU_MainRongQi.Panel1.Controls.Add(this.dateTimePicker1);
            this.PU_MainRongQi.Panel1.Controls.Add(this.pU_ChuShiMiMaTiShiLab);
            this.PU_MainRongQi.Panel1.Controls.Add(this.pU_ReSetLab);
            this.PU_MainRongQi.Panel1.Controls.Add(this.pU_AutoStartBox);
            this.PU_MainRongQi.Panel1.Controls.Add(this.pU_LetForgetBox);
            this.PU_MainRongQi.Panel1.Controls.Add(this.pU_RecordTXTBox);
            this.PU_MainRongQi.Panel1.Controls.Add(this.pU_OverTimeBox);
            this.PU_MainRongQi.Panel1.Controls.Add(this.pU_TimeToShutDBox);
            this.PU_MainRongQi.Panel1.Controls.Add(this.pU_UninsNeedPWDBox);
            this.PU_MainRongQi.Panel1.Controls.Add(this.pU_OutNeedPWDBox);
            this.PU_MainRongQi.Panel1.Controls.Add(this.pU_StopOutBox);
            this.PU_MainRongQi.Panel1.Controls.Add(this.pU_StopChangeSportBox);
            this.PU_MainRongQi.Panel1.Controls.Add(this.pU_StopDelSportBox);
            this.PU_MainRongQi.Panel1.Controls.Add(this.pU_ZiDingYiBox);
            this.PU_MainRongQi.Panel1.Controls.Add(this.pU_PlayerBox);
            this.PU_MainRongQi.Panel1.Controls.Add(this.pU_fourteenBox);
            this.PU_MainRongQi.Panel1.Controls.Add(this.pU_eighteenBox);
            this.PU_MainRongQi.Panel1.Controls.Add(this.pU_TimeJianGEBox);
            this.PU_MainRongQi.Panel1.Controls.Add(this.pU_OFFICEBox);
            this.PU_MainRongQi.Panel1.Controls.Add(this.pU_ControlLab);
            this.PU_MainRongQi.Panel1.Controls.Add(this.pU_SportChangeLab);
            // 
            // PU_DingShiTimePicker
            // 
            this.PU_DingShiTimePicker.Tag = "Control";
            // Tag "Control" is shared by the parental-control column, the interval list and the
            // schedule rows. The six radio buttons are given one-letter tags further down instead,
            // so a filter on Tag "Control" does not include them.
            this.pU_StopDelSportBox.Tag = "Control";
            this.pU_StopChangeSportBox.Tag = "Control";
            this.pU_StopOutBox.Tag = "Control";
            this.pU_OutNeedPWDBox.Tag = "Control";
            this.pU_UninsNeedPWDBox.Tag = "Control";
            this.pU_TimeToShutDBox.Tag = "Control";
            this.pU_OverTimeBox.Tag = "Control";
            this.pU_RecordTXTBox.Tag = "Control";
            this.pU_LetForgetBox.Tag = "Control";
            this.pU_AutoStartBox.Tag = "Control";




            //分割线
            this.PU_FGELLab.BackColor = System.Drawing.Color.LightGray;
            // At x 390 the divider falls between the left column and the right column. The left
            // column's widest control, pU_PlayerBox, ends at 254 + 107 = 361, and the right column
            // starts at 440. With no text, a 1 x 448 size and a LightGray back colour, this
            // LinkLabel draws only a vertical rule.
            this.PU_FGELLab.Location = new System.Drawing.Point(390, 2);
            this.PU_FGELLab.Name = "PU_FGELLab";
            this.PU_FGELLab.Size = new System.Drawing.Size(1, 448);
            this.PU_FGELLab.TabIndex = 55;
            this.PU_FGELLab.Tag = "Control";
            // 
            // PU_JianGeTimePicker
            // 
            this.PU_JianGeTimePicker.Location = new System.Drawing.Point(195, 124);
            this.PU_JianGeTimePicker.FormattingEnabled = true;
            this.PU_JianGeTimePicker.Name = "PU_JianGeTimePicker";
            this.PU_JianGeTimePicker.Tag = "Control";
            // The items are display strings with the unit in the text. Text and SelectedItem
            // yield, for example, "90分钟" rather than a number, so any code turning the choice into
            // minutes depends on exactly this wording and order.
            this.PU_JianGeTimePicker.Items.AddRange(new object[] {
            "30分钟",
            "45分钟",
            "60分钟",
            "90分钟",
            "120分钟",
            "150分钟"});
            this.PU_JianGeTimePicker.Size = new System.Drawing.Size(65, 21);
            // The list starts disabled. Nothing in this method enables it.
            this.PU_JianGeTimePicker.Enabled = false;
            this.PU_JianGeTimePicker.TabIndex = 54;
            // Index 3 selects the fourth item, "90分钟". The selection is made before TextChanged is
            // subscribed on the next line, so this default never reaches
            // PU_JianGeTimePicker_TextChanged. Moving the subscription above this line would run
            // that handler during construction.
            this.PU_JianGeTimePicker.SelectedIndex = 3;
            this.PU_JianGeTimePicker.TextChanged += new System.EventHandler(this.PU_JianGeTimePicker_TextChanged);
            // With DropDownList the user cannot type, so the value is restricted to the six listed
            // intervals.
            this.PU_JianGeTimePicker.DropDownStyle = ComboBoxStyle.DropDownList;
            // 
            // PWDtextBox1
            // 
            this.PWDtextBox1.Location = new System.Drawing.Point(499, 345);
            // The Name is "textBox1", not the field name. A lookup by name, such as Controls.Find
            // or the Controls string indexer, must use "textBox1" to reach this box.
            this.PWDtextBox1.Name = "textBox1";
            this.PWDtextBox1.Size = new System.Drawing.Size(120, 21);
            this.PWDtextBox1.TabIndex = 53;
            // UseSystemPasswordChar draws the system mask glyph instead of each typed character.
            // Text still holds the plain input, so code can read and compare it.
            this.PWDtextBox1.UseSystemPasswordChar = true;
            // PWDtextBox1_KeyPress sees each character before it is inserted and can set Handled
            // to discard it. That includes the Enter key, which arrives as '\r'.
            this.PWDtextBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PWDtextBox1_KeyPress);
            this.PWDtextBox1.Tag = "Control";
            // 
            // pU_ControlPwdLab
            // 
            this.pU_ControlPwdLab.AutoSize = true;
            this.pU_ControlPwdLab.BackColor = System.Drawing.Color.Transparent;
            this.pU_ControlPwdLab.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pU_ControlPwdLab.ForeColor = System.Drawing.Color.Black;
            this.pU_ControlPwdLab.LeaveColor = System.Drawing.Color.Black;
            this.pU_ControlPwdLab.Location = new System.Drawing.Point(440, 351);
            this.pU_ControlPwdLab.MouseColor = System.Drawing.Color.Black;
            this.pU_ControlPwdLab.Name = "pU_ControlPwdLab";
            this.pU_ControlPwdLab.Size = new System.Drawing.Size(59, 12);
            this.pU_ControlPwdLab.TabIndex = 52;
            this.pU_ControlPwdLab.Text = "管理密码:";
            this.pU_ControlPwdLab.URL = null;
            this.pU_ControlPwdLab.Tag = "Control";
            // 
            // pU_SureLab
            // 
            this.pU_SureLab.BackColor = System.Drawing.Color.Gray;
            this.pU_SureLab.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pU_SureLab.ForeColor = System.Drawing.Color.Black;
            this.pU_SureLab.Image = global::GALNOFEN.Properties.Resources.G_73_22_anniu_0;
            this.pU_SureLab.LeaveColor = System.Drawing.Color.Black;
            // pU_ViewRecordLab spans y 386 to 408 and this button spans y 394 to 416, nearly the
            // same x range, so they share a 14-pixel strip. pU_SureLab was added to Panel1 first,
            // so when both are visible it is drawn on top and takes clicks in that strip.
            this.pU_SureLab.Location = new System.Drawing.Point(546, 394);
            this.pU_SureLab.MouseColor = System.Drawing.Color.White;
            this.pU_SureLab.Name = "pU_SureLab";
            this.pU_SureLab.Size = new System.Drawing.Size(73, 22);
            this.pU_SureLab.TabIndex = 51;
            this.pU_SureLab.Text = "确认";
            this.pU_SureLab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.pU_SureLab.URL = null;
            this.pU_SureLab.MouseLeave += new System.EventHandler(this.pU_ChangePWDLab_MouseLeave);
            this.pU_SureLab.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pU_Label2_MouseMove);
            // Each label button routes its Click to its own handler. Only hover feedback is shared
            // among them.
            this.pU_SureLab.Click += new System.EventHandler(this.pU_SureLab_Click);
            this.pU_SureLab.Tag = "Control";
            // 
            // pU_FindPWDLab
            // 
            this.pU_FindPWDLab.BackColor = System.Drawing.Color.Gray;
            this.pU_FindPWDLab.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pU_FindPWDLab.ForeColor = System.Drawing.Color.Black;
            this.pU_FindPWDLab.Image = global::GALNOFEN.Properties.Resources.G_73_22_anniu_0;
            this.pU_FindPWDLab.LeaveColor = System.Drawing.Color.Black;
            // pU_ClearPWDLab at (440, 385) spans y 385 to 407, and this button spans y 393 to 415,
            // so 407 - 393 = 14 rows overlap at the same x. This button was added earlier, so it
            // covers the shared strip when both are visible.
            this.pU_FindPWDLab.Location = new System.Drawing.Point(440, 393);
            this.pU_FindPWDLab.MouseColor = System.Drawing.Color.White;
            this.pU_FindPWDLab.Name = "pU_FindPWDLab";
            this.pU_FindPWDLab.Size = new System.Drawing.Size(73, 22);
            this.pU_FindPWDLab.TabIndex = 50;
            this.pU_FindPWDLab.Text = "找回密码";
            this.pU_FindPWDLab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.pU_FindPWDLab.URL = null;
            this.pU_FindPWDLab.MouseLeave += new System.EventHandler(this.pU_ChangePWDLab_MouseLeave);
            this.pU_FindPWDLab.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pU_Label2_MouseMove);
            this.pU_FindPWDLab.Click += new System.EventHandler(this.pU_FindPWDLab_Click);
            this.pU_FindPWDLab.Tag = "Control";
            // 
            // pU_ClearPWDLab
            // 
            this.pU_ClearPWDLab.BackColor = System.Drawing.Color.Gray;
            this.pU_ClearPWDLab.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pU_ClearPWDLab.ForeColor = System.Drawing.Color.Black;
            this.pU_ClearPWDLab.Image = global::GALNOFEN.Properties.Resources.G_73_22_anniu_0;
            this.pU_ClearPWDLab.LeaveColor = System.Drawing.Color.Black;
            // pU_ReSetLab (x 467 to 587, y 371 to 397) also intersects this button's rectangle. It
            // was added later, so it is drawn beneath this one where both are visible.
            this.pU_ClearPWDLab.Location = new System.Drawing.Point(440, 385);
            this.pU_ClearPWDLab.MouseColor = System.Drawing.Color.White;
            this.pU_ClearPWDLab.Name = "pU_ClearPWDLab";
            this.pU_ClearPWDLab.Size = new System.Drawing.Size(73, 22);
            this.pU_ClearPWDLab.TabIndex = 49;
            this.pU_ClearPWDLab.Text = "清除密码";
            this.pU_ClearPWDLab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.pU_ClearPWDLab.URL = null;
            this.pU_ClearPWDLab.MouseLeave += new System.EventHandler(this.pU_ChangePWDLab_MouseLeave);
            this.pU_ClearPWDLab.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pU_Label2_MouseMove);
            this.pU_ClearPWDLab.Click += new System.EventHandler(this.pU_ClearPWDLab_Click);
            this.pU_ClearPWDLab.Tag = "Control";
            // 
            // pU_ViewRecordLab
            // 
            this.pU_ViewRecordLab.BackColor = System.Drawing.Color.Gray;
            this.pU_ViewRecordLab.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pU_ViewRecordLab.ForeColor = System.Drawing.Color.Black;
            this.pU_ViewRecordLab.Image = global::GALNOFEN.Properties.Resources.G_73_22_anniu_0;
            this.pU_ViewRecordLab.LeaveColor = System.Drawing.Color.Black;
            this.pU_ViewRecordLab.Location = new System.Drawing.Point(547, 386);
            this.pU_ViewRecordLab.MouseColor = System.Drawing.Color.White;
            this.pU_ViewRecordLab.Name = "pU_ViewRecordLab";
            this.pU_ViewRecordLab.Size = new System.Drawing.Size(73, 22);
            this.pU_ViewRecordLab.TabIndex = 48;
            this.pU_ViewRecordLab.Text = "查看日志";
            this.pU_ViewRecordLab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.pU_ViewRecordLab.URL = null;
            this.pU_ViewRecordLab.MouseLeave += new System.EventHandler(this.pU_ChangePWDLab_MouseLeave);
            this.pU_ViewRecordLab.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pU_Label2_MouseMove);
            this.pU_ViewRecordLab.Click += new System.EventHandler(this.pU_ViewRecordLab_Click);
            this.pU_ViewRecordLab.Tag = "Control";
            // 
            // pU_ChangeEmailLab
            // 
            this.pU_ChangeEmailLab.BackColor = System.Drawing.Color.Gray;
            this.pU_ChangeEmailLab.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pU_ChangeEmailLab.ForeColor = System.Drawing.Color.Black;
            this.pU_ChangeEmailLab.Image = global::GALNOFEN.Properties.Resources.G_73_22_anniu_0;
            this.pU_ChangeEmailLab.LeaveColor = System.Drawing.Color.Black;
            // This button spans x 546 to 619 and y 352 to 374, while PWDtextBox1 spans x 499 to
            // 619 and y 345 to 366. Their top 14 pixels coincide, and the text box, added earlier,
            // is drawn over that part.
            this.pU_ChangeEmailLab.Location = new System.Drawing.Point(546, 352);
            this.pU_ChangeEmailLab.MouseColor = System.Drawing.Color.White;
            this.pU_ChangeEmailLab.Name = "pU_ChangeEmailLab";
            this.pU_ChangeEmailLab.Size = new System.Drawing.Size(73, 22);
            this.pU_ChangeEmailLab.TabIndex = 47;
            this.pU_ChangeEmailLab.Text = "修改邮箱";
            this.pU_ChangeEmailLab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.pU_ChangeEmailLab.URL = null;
            this.pU_ChangeEmailLab.MouseLeave += new System.EventHandler(this.pU_ChangePWDLab_MouseLeave);
            this.pU_ChangeEmailLab.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pU_Label2_MouseMove);
            this.pU_ChangeEmailLab.Click += new System.EventHandler(this.pU_ChangeEmailLab_Click);
            this.pU_ChangeEmailLab.Tag = "Control";
            // 
            // PU_DingShiTimePicker
            // 
            this.PU_DingShiTimePicker.CustomFormat = "HH:mm";
            this.PU_DingShiTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            // Unlike the six row pickers, this picker subscribes ValueChanged before Value is
            // assigned a few lines down. That assignment can therefore reach
            // PU_DingShiTimePicker_ValueChanged during this method whenever the new value differs
            // from the picker's starting value.
            this.PU_DingShiTimePicker.ValueChanged += new System.EventHandler(this.PU_DingShiTimePicker_ValueChanged);
            // At x 532 the picker sits just right of pU_TimeToShutDBox, which ends at 454 + 72 =
            // 526, and it is level with that box. Unlike the schedule-row pickers, it is not
            // disabled here.
            this.PU_DingShiTimePicker.Location = new System.Drawing.Point(532, 192);
            this.PU_DingShiTimePicker.Name = "PU_DingShiTimePicker";
            this.PU_DingShiTimePicker.ShowUpDown = true;
            this.PU_DingShiTimePicker.Size = new System.Drawing.Size(59, 21);
            this.PU_DingShiTimePicker.TabIndex = 46;
            // Given the HH:mm format, the user first sees 00:00.
            this.PU_DingShiTimePicker.Value = new System.DateTime(2011, 1, 28, 0, 0, 0, 0);
            this.PU_DingShiTimePicker.Tag = "Control";
            // 
            // comboBox6
            // 
            this.comboBox6.Enabled = false;
            this.comboBox6.FormattingEnabled = true;
            this.comboBox6.Items.AddRange(new object[] {
            "选择运动操"});
            this.comboBox6.Location = new System.Drawing.Point(153, 393);
            this.comboBox6.Name = "comboBox6";
            this.comboBox6.Size = new System.Drawing.Size(187, 20);
            this.comboBox6.TabIndex = 45;
            this.comboBox6.Text = "选择运动操";
            // SelectedIndexChanged: Mono raises no TextChanged when a DropDownList box changes its selection
            this.comboBox6.SelectedIndexChanged += new System.EventHandler(this.comboBox6_TextChanged);
            // With DropDownList the box accepts no typed text and can only show one of its Items.
            // The placeholder "选择运动操" is the only item here, so other choices have to be added
            // before a user can pick anything else. The handler was attached after Text was
            // assigned, so that assignment does not reach the handler.
            this.comboBox6.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox6.Tag = "Control";
            // 
            // comboBox5
            // 
            this.comboBox5.Enabled = false;
            this.comboBox5.FormattingEnabled = true;
            this.comboBox5.Items.AddRange(new object[] {
            "选择运动操"});
            this.comboBox5.Location = new System.Drawing.Point(153, 354);
            this.comboBox5.Name = "comboBox5";
            this.comboBox5.Size = new System.Drawing.Size(187, 20);
            this.comboBox5.TabIndex = 44;
            this.comboBox5.Text = "选择运动操";
            // All six row lists route SelectedIndexChanged to the one method named
            // comboBox6_TextChanged. That method receives whichever list changed as its sender,
            // not necessarily comboBox6.
            this.comboBox5.SelectedIndexChanged += new System.EventHandler(this.comboBox6_TextChanged);
            this.comboBox5.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox5.Tag = "Control";
            // 
            // comboBox4
            // 
            this.comboBox4.Enabled = false;
            this.comboBox4.FormattingEnabled = true;
            this.comboBox4.Items.AddRange(new object[] {
            "选择运动操"});
            this.comboBox4.Location = new System.Drawing.Point(153, 315);
            this.comboBox4.Name = "comboBox4";
            this.comboBox4.Size = new System.Drawing.Size(187, 20);
            this.comboBox4.TabIndex = 43;
            this.comboBox4.Text = "选择运动操";
            this.comboBox4.SelectedIndexChanged += new System.EventHandler(this.comboBox6_TextChanged);
            this.comboBox4.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox4.Tag = "Control";
            // 
            // comboBox3
            // 
            this.comboBox3.Enabled = false;
            this.comboBox3.FormattingEnabled = true;
            this.comboBox3.Items.AddRange(new object[] {
            "选择运动操"});
            this.comboBox3.Location = new System.Drawing.Point(153, 276);
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.Size = new System.Drawing.Size(187, 20);
            this.comboBox3.TabIndex = 42;
            this.comboBox3.Text = "选择运动操";
            this.comboBox3.SelectedIndexChanged += new System.EventHandler(this.comboBox6_TextChanged);
            this.comboBox3.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox3.Tag = "Control";
            // 
            // comboBox2
            // 
            this.comboBox2.Enabled = false;
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Items.AddRange(new object[] {
            "选择运动操"});
            this.comboBox2.Location = new System.Drawing.Point(153, 234);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(187, 20);
            this.comboBox2.TabIndex = 41;
            this.comboBox2.Text = "选择运动操";
            this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox6_TextChanged);
            this.comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox2.Tag = "Control";
            // 
            // comboBox1
            // 
            this.comboBox1.Enabled = false;
            // The first row's list sits at y 198, matching dateTimePicker1. Rows step down by
            // about 39 pixels to y 393 for row six.
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "选择运动操"});
            this.comboBox1.Location = new System.Drawing.Point(153, 198);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(187, 20);
            this.comboBox1.TabIndex = 40;
            this.comboBox1.Text = "选择运动操";
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox6_TextChanged);
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Tag = "Control";
            // 
            // pU_ChangePWDLab
            // 
            this.pU_ChangePWDLab.BackColor = System.Drawing.Color.Gray;
            this.pU_ChangePWDLab.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pU_ChangePWDLab.ForeColor = System.Drawing.Color.Black;
            this.pU_ChangePWDLab.Image = global::GALNOFEN.Properties.Resources.G_73_22_anniu_0;
            this.pU_ChangePWDLab.LeaveColor = System.Drawing.Color.Black;
            // This button's rectangle (440 to 513, 353 to 375) touches pU_ControlPwdLab above it
            // and pU_ReSetLab below it. Add order puts the caption above it and pU_ReSetLab
            // beneath it.
            this.pU_ChangePWDLab.Location = new System.Drawing.Point(440, 353);
            this.pU_ChangePWDLab.MouseColor = System.Drawing.Color.White;
            this.pU_ChangePWDLab.Name = "pU_ChangePWDLab";
            this.pU_ChangePWDLab.Size = new System.Drawing.Size(73, 22);
            this.pU_ChangePWDLab.TabIndex = 39;
            this.pU_ChangePWDLab.Text = "修改密码";
            this.pU_ChangePWDLab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.pU_ChangePWDLab.URL = null;
            this.pU_ChangePWDLab.MouseLeave += new System.EventHandler(this.pU_ChangePWDLab_MouseLeave);
            this.pU_ChangePWDLab.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pU_Label2_MouseMove);
            this.pU_ChangePWDLab.Click += new System.EventHandler(this.pU_ChangePWDLab_Click);
            this.pU_ChangePWDLab.Tag = "Control";
            // 
            // dateTimePicker6
            // 
            this.dateTimePicker6.CustomFormat = "HH:mm";
            // Each row picker starts disabled and uses the same hour:minute spinner format as
            // PU_DingShiTimePicker.
            this.dateTimePicker6.Enabled = false;
            this.dateTimePicker6.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker6.Location = new System.Drawing.Point(94, 393);
            this.dateTimePicker6.Name = "dateTimePicker6";
            this.dateTimePicker6.ShowUpDown = true;
            this.dateTimePicker6.Size = new System.Drawing.Size(59, 21);
            this.dateTimePicker6.TabIndex = 38;
            this.dateTimePicker6.Value = new System.DateTime(2011, 1, 28, 0, 0, 0, 0);
            // ValueChanged is subscribed after Value is assigned, so the 00:00 start does not
            // reach the handler. All six row pickers share dateTimePicker6_ValueChanged, so that
            // handler has only its sender to tell which row changed.
            this.dateTimePicker6.ValueChanged += new System.EventHandler(this.dateTimePicker6_ValueChanged);
            this.dateTimePicker6.Tag = "Control";
            // 
            // dateTimePicker5
            // 
            this.dateTimePicker5.CustomFormat = "HH:mm";
            this.dateTimePicker5.Enabled = false;
            this.dateTimePicker5.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker5.Location = new System.Drawing.Point(94, 354);
            this.dateTimePicker5.Name = "dateTimePicker5";
            this.dateTimePicker5.ShowUpDown = true;
            this.dateTimePicker5.Size = new System.Drawing.Size(59, 21);
            this.dateTimePicker5.TabIndex = 37;
            this.dateTimePicker5.Value = new System.DateTime(2011, 1, 28, 0, 0, 0, 0);
            this.dateTimePicker5.ValueChanged += new System.EventHandler(this.dateTimePicker6_ValueChanged);
            this.dateTimePicker5.Tag = "Control";
            // 
            // dateTimePicker4
            // 
            this.dateTimePicker4.CustomFormat = "HH:mm";
            this.dateTimePicker4.Enabled = false;
            this.dateTimePicker4.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker4.Location = new System.Drawing.Point(94, 315);
            this.dateTimePicker4.Name = "dateTimePicker4";
            this.dateTimePicker4.ShowUpDown = true;
            this.dateTimePicker4.Size = new System.Drawing.Size(59, 21);
            this.dateTimePicker4.TabIndex = 36;
            this.dateTimePicker4.Value = new System.DateTime(2011, 1, 28, 0, 0, 0, 0);
            this.dateTimePicker4.ValueChanged += new System.EventHandler(this.dateTimePicker6_ValueChanged);
            this.dateTimePicker4.Tag = "Control";
            // 
            // dateTimePicker3
            // 
            this.dateTimePicker3.CustomFormat = "HH:mm";
            this.dateTimePicker3.Enabled = false;
            this.dateTimePicker3.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker3.Location = new System.Drawing.Point(94, 276);
            this.dateTimePicker3.Name = "dateTimePicker3";
            this.dateTimePicker3.ShowUpDown = true;
            this.dateTimePicker3.Size = new System.Drawing.Size(59, 21);
            this.dateTimePicker3.TabIndex = 35;
            this.dateTimePicker3.Value = new System.DateTime(2011, 1, 28, 0, 0, 0, 0);
            this.dateTimePicker3.ValueChanged += new System.EventHandler(this.dateTimePicker6_ValueChanged);
            this.dateTimePicker3.Tag = "Control";
            // 
            // dateTimePicker2
            // 
            this.dateTimePicker2.CustomFormat = "HH:mm";
            this.dateTimePicker2.Enabled = false;
            this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker2.Location = new System.Drawing.Point(94, 237);
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.ShowUpDown = true;
            this.dateTimePicker2.Size = new System.Drawing.Size(59, 21);
            this.dateTimePicker2.TabIndex = 34;
            this.dateTimePicker2.Value = new System.DateTime(2011, 1, 28, 0, 0, 0, 0);
            this.dateTimePicker2.ValueChanged += new System.EventHandler(this.dateTimePicker6_ValueChanged);
            this.dateTimePicker2.Tag = "Control";
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.CustomFormat = "HH:mm";
            this.dateTimePicker1.Enabled = false;
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker1.Location = new System.Drawing.Point(94, 198);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.ShowUpDown = true;
            this.dateTimePicker1.Size = new System.Drawing.Size(59, 21);
            this.dateTimePicker1.TabIndex = 33;
            this.dateTimePicker1.Value = new System.DateTime(2011, 1, 28, 0, 0, 0, 0);
            this.dateTimePicker1.ValueChanged += new System.EventHandler(this.dateTimePicker6_ValueChanged);
            this.dateTimePicker1.Tag = "Control";
            // 
            //初始密码
            // 
            this.pU_ChuShiMiMaTiShiLab.AllowDrop = true;
            this.pU_ChuShiMiMaTiShiLab.AutoSize = true;
            this.pU_ChuShiMiMaTiShiLab.BackColor = System.Drawing.Color.Transparent;
            this.pU_ChuShiMiMaTiShiLab.FlatStyle = FlatStyle.Flat;
            this.pU_ChuShiMiMaTiShiLab.ForeColor = System.Drawing.Color.Red;
            this.pU_ChuShiMiMaTiShiLab.LeaveColor = System.Drawing.Color.Red;
            this.pU_ChuShiMiMaTiShiLab.Location = new System.Drawing.Point(452, 408);
            this.pU_ChuShiMiMaTiShiLab.MouseColor = System.Drawing.Color.Red;
            this.pU_ChuShiMiMaTiShiLab.Name = "pU_ChuShiMiMaTiShiLab";
            this.pU_ChuShiMiMaTiShiLab.Size = new System.Drawing.Size(155, 12);
            this.pU_ChuShiMiMaTiShiLab.TabIndex = 19;
            this.pU_ChuShiMiMaTiShiLab.Text = "（初始管理密码为:123456）";
            this.pU_ChuShiMiMaTiShiLab.URL = null;
            this.pU_ChuShiMiMaTiShiLab.Tag = "Control";
            // 
            // pU_ReSetLab
            // 
            this.pU_ReSetLab.BackColor = System.Drawing.Color.CadetBlue;
            this.pU_ReSetLab.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pU_ReSetLab.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.pU_ReSetLab.ForeColor = System.Drawing.Color.White;
            this.pU_ReSetLab.Image = global::GALNOFEN.Properties.Resources.G_120_26_anniu_1;
            this.pU_ReSetLab.LeaveColor = System.Drawing.Color.White;
            this.pU_ReSetLab.Location = new System.Drawing.Point(467, 371);
            this.pU_ReSetLab.MouseColor = System.Drawing.Color.Black;
            this.pU_ReSetLab.Name = "pU_ReSetLab";
            this.pU_ReSetLab.Size = new System.Drawing.Size(120, 26);
            this.pU_ReSetLab.TabIndex = 18;
            this.pU_ReSetLab.Text = "重置管理密码";
            this.pU_ReSetLab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.pU_ReSetLab.URL = null;
            this.pU_ReSetLab.Click += new System.EventHandler(this.pU_ReSetLab_Click);
            this.pU_ReSetLab.Tag = "Control";
            // 
            // pU_AutoStartBox
            // 
            this.pU_AutoStartBox.AutoSize = true;
            this.pU_AutoStartBox.BackColor = System.Drawing.Color.Transparent;
            this.pU_AutoStartBox.CheckedImage = null;
            this.pU_AutoStartBox.Location = new System.Drawing.Point(454, 305);
            this.pU_AutoStartBox.Name = "pU_AutoStartBox";
            this.pU_AutoStartBox.Size = new System.Drawing.Size(108, 16);
            this.pU_AutoStartBox.TabIndex = 17;
            this.pU_AutoStartBox.Text = "开机时自动启动";
            this.pU_AutoStartBox.UseVisualStyleBackColor = true;
            // CheckedChanged fires both when the user clicks and when code assigns Checked.
            // Loading saved settings into these boxes therefore runs pU_CheckBox16_CheckedChanged
            // once for each box whose state actually changes.
            this.pU_AutoStartBox.CheckedChanged += new System.EventHandler(this.pU_CheckBox16_CheckedChanged);
            this.pU_AutoStartBox.Tag = "Control";
            // 
            // pU_LetForgetBox
            // 
            this.pU_LetForgetBox.AutoSize = true;
            this.pU_LetForgetBox.BackColor = System.Drawing.Color.Transparent;
            this.pU_LetForgetBox.CheckedImage = null;
            this.pU_LetForgetBox.Location = new System.Drawing.Point(454, 278);
            this.pU_LetForgetBox.Name = "pU_LetForgetBox";
            this.pU_LetForgetBox.Size = new System.Drawing.Size(120, 16);
            this.pU_LetForgetBox.TabIndex = 16;
            this.pU_LetForgetBox.Text = "故意忘记管理密码";
            this.pU_LetForgetBox.UseVisualStyleBackColor = true;
            this.pU_LetForgetBox.CheckedChanged += new System.EventHandler(this.pU_CheckBox16_CheckedChanged);
            this.pU_LetForgetBox.Tag = "Control";
            // 
            // pU_RecordTXTBox
            // 
            this.pU_RecordTXTBox.AutoSize = true;
            this.pU_RecordTXTBox.BackColor = System.Drawing.Color.Transparent;
            this.pU_RecordTXTBox.CheckedImage = null;
            this.pU_RecordTXTBox.Location = new System.Drawing.Point(454, 251);
            this.pU_RecordTXTBox.Name = "pU_RecordTXTBox";
            this.pU_RecordTXTBox.Size = new System.Drawing.Size(120, 16);
            this.pU_RecordTXTBox.TabIndex = 15;
            this.pU_RecordTXTBox.Text = "记录家人运动日志";
            this.pU_RecordTXTBox.UseVisualStyleBackColor = true;
            this.pU_RecordTXTBox.CheckedChanged += new System.EventHandler(this.pU_CheckBox16_CheckedChanged);
            this.pU_RecordTXTBox.Tag = "Control";
            // 
            // pU_OverTimeBox
            // 
            this.pU_OverTimeBox.AutoSize = true;
            this.pU_OverTimeBox.BackColor = System.Drawing.Color.Transparent;
            this.pU_OverTimeBox.CheckedImage = null;
            this.pU_OverTimeBox.Location = new System.Drawing.Point(454, 224);
            this.pU_OverTimeBox.Name = "pU_OverTimeBox";
            this.pU_OverTimeBox.Size = new System.Drawing.Size(96, 16);
            this.pU_OverTimeBox.TabIndex = 14;
            this.pU_OverTimeBox.Text = "晚间加班提醒";
            this.pU_OverTimeBox.UseVisualStyleBackColor = true;
            this.pU_OverTimeBox.CheckedChanged += new System.EventHandler(this.pU_CheckBox16_CheckedChanged);
            this.pU_OverTimeBox.Tag = "Control";
            // 
            // pU_TimeToShutDBox
            // 
            this.pU_TimeToShutDBox.AutoSize = true;
            this.pU_TimeToShutDBox.BackColor = System.Drawing.Color.Transparent;
            this.pU_TimeToShutDBox.CheckedImage = null;
            this.pU_TimeToShutDBox.Location = new System.Drawing.Point(454, 197);
            this.pU_TimeToShutDBox.Name = "pU_TimeToShutDBox";
            this.pU_TimeToShutDBox.Size = new System.Drawing.Size(72, 16);
            this.pU_TimeToShutDBox.TabIndex = 13;
            this.pU_TimeToShutDBox.Text = "定时关机";
            this.pU_TimeToShutDBox.UseVisualStyleBackColor = true;
            this.pU_TimeToShutDBox.CheckedChanged += new System.EventHandler(this.pU_CheckBox16_CheckedChanged);
            this.pU_TimeToShutDBox.Tag = "Control";
            // 
            // pU_UninsNeedPWDBox
            // 
            this.pU_UninsNeedPWDBox.AutoSize = true;
            this.pU_UninsNeedPWDBox.BackColor = System.Drawing.Color.Transparent;
            this.pU_UninsNeedPWDBox.CheckedImage = null;
            this.pU_UninsNeedPWDBox.Location = new System.Drawing.Point(454, 170);
            this.pU_UninsNeedPWDBox.Name = "pU_UninsNeedPWDBox";
            this.pU_UninsNeedPWDBox.Size = new System.Drawing.Size(108, 16);
            this.pU_UninsNeedPWDBox.TabIndex = 12;
            this.pU_UninsNeedPWDBox.Text = "卸载时需要密码";
            this.pU_UninsNeedPWDBox.UseVisualStyleBackColor = true;
            this.pU_UninsNeedPWDBox.CheckedChanged += new System.EventHandler(this.pU_CheckBox16_CheckedChanged);
            this.pU_UninsNeedPWDBox.Tag = "Control";
            // 
            // pU_OutNeedPWDBox
            // 
            this.pU_OutNeedPWDBox.AutoSize = true;
            this.pU_OutNeedPWDBox.BackColor = System.Drawing.Color.Transparent;
            this.pU_OutNeedPWDBox.CheckedImage = null;
            this.pU_OutNeedPWDBox.Location = new System.Drawing.Point(454, 143);
            this.pU_OutNeedPWDBox.Name = "pU_OutNeedPWDBox";
            this.pU_OutNeedPWDBox.Size = new System.Drawing.Size(120, 16);
            this.pU_OutNeedPWDBox.TabIndex = 11;
            this.pU_OutNeedPWDBox.Text = "中途退出需要密码";
            this.pU_OutNeedPWDBox.UseVisualStyleBackColor = true;
            this.pU_OutNeedPWDBox.CheckedChanged += new System.EventHandler(this.pU_CheckBox16_CheckedChanged);
            this.pU_OutNeedPWDBox.Tag = "Control";
            // 
            // pU_StopOutBox
            // 
            this.pU_StopOutBox.AutoSize = true;
            this.pU_StopOutBox.BackColor = System.Drawing.Color.Transparent;
            this.pU_StopOutBox.CheckedImage = null;
            this.pU_StopOutBox.Location = new System.Drawing.Point(454, 116);
            this.pU_StopOutBox.Name = "pU_StopOutBox";
            this.pU_StopOutBox.Size = new System.Drawing.Size(96, 16);
            this.pU_StopOutBox.TabIndex = 10;
            this.pU_StopOutBox.Text = "禁止中途退出";
            this.pU_StopOutBox.UseVisualStyleBackColor = true;
            this.pU_StopOutBox.CheckedChanged += new System.EventHandler(this.pU_CheckBox16_CheckedChanged);
            this.pU_StopOutBox.Tag = "Control";
            // 
            // pU_StopChangeSportBox
            // 
            this.pU_StopChangeSportBox.AutoSize = true;
            this.pU_StopChangeSportBox.BackColor = System.Drawing.Color.Transparent;
            this.pU_StopChangeSportBox.CheckedImage = null;
            this.pU_StopChangeSportBox.Location = new System.Drawing.Point(454, 89);
            this.pU_StopChangeSportBox.Name = "pU_StopChangeSportBox";
            this.pU_StopChangeSportBox.Size = new System.Drawing.Size(120, 16);
            this.pU_StopChangeSportBox.TabIndex = 9;
            this.pU_StopChangeSportBox.Text = "禁止修改运动模式";
            this.pU_StopChangeSportBox.UseVisualStyleBackColor = true;
            this.pU_StopChangeSportBox.Tag = "Control";
            // Tag and subscription order differ here from the other boxes, but neither order
            // affects behaviour, since assigning Tag raises no event.
            this.pU_StopChangeSportBox.CheckedChanged += new System.EventHandler(this.pU_CheckBox16_CheckedChanged);
            // 
            // pU_StopDelSportBox
            // 
            this.pU_StopDelSportBox.AutoSize = true;
            this.pU_StopDelSportBox.BackColor = System.Drawing.Color.Transparent;
            this.pU_StopDelSportBox.CheckedImage = null;
            this.pU_StopDelSportBox.Location = new System.Drawing.Point(454, 62);
            this.pU_StopDelSportBox.Name = "pU_StopDelSportBox";
            this.pU_StopDelSportBox.Size = new System.Drawing.Size(108, 16);
            this.pU_StopDelSportBox.TabIndex = 8;
            this.pU_StopDelSportBox.Text = "禁止删除运动操";
            this.pU_StopDelSportBox.UseVisualStyleBackColor = true;
            this.pU_StopDelSportBox.Tag = "Control";
            this.pU_StopDelSportBox.CheckedChanged += new System.EventHandler(this.pU_CheckBox16_CheckedChanged);
            // 
            // pU_ZiDingYiBox
            // 
            this.pU_ZiDingYiBox.AutoSize = true;
            this.pU_ZiDingYiBox.BackColor = System.Drawing.Color.Transparent;
            this.pU_ZiDingYiBox.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.pU_ZiDingYiBox.Location = new System.Drawing.Point(45, 161);
            this.pU_ZiDingYiBox.Name = "pU_ZiDingYiBox";
            this.pU_ZiDingYiBox.Size = new System.Drawing.Size(107, 16);
            this.pU_ZiDingYiBox.TabIndex = 7;
            // The six mode buttons differ only in name, text, position and this one-letter Tag,
            // and all share pU_YuDongMoShi_CheckedChanged. Changing a Tag value therefore changes
            // what that shared handler can see.
            this.pU_ZiDingYiBox.Tag = "z";
            this.pU_ZiDingYiBox.Text = "自定义启动";
            this.pU_ZiDingYiBox.UseVisualStyleBackColor = true;
            this.pU_ZiDingYiBox.CheckedChanged += new System.EventHandler(this.pU_YuDongMoShi_CheckedChanged);
            // 
            // pU_PlayerBox
            // 
            this.pU_PlayerBox.AutoSize = true;
            this.pU_PlayerBox.BackColor = System.Drawing.Color.Transparent;
            this.pU_PlayerBox.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            // The mode buttons form a grid. Two columns at x 45 and x 254 hold rows at y 62 and
            // 95. Below them, pU_TimeJianGEBox (y 128) and pU_ZiDingYiBox (y 161) stand alone at x
            // 45, just above the first schedule row at y 198.
            this.pU_PlayerBox.Location = new System.Drawing.Point(254, 62);
            this.pU_PlayerBox.Name = "pU_PlayerBox";
            this.pU_PlayerBox.Size = new System.Drawing.Size(107, 16);
            this.pU_PlayerBox.TabIndex = 6;
            this.pU_PlayerBox.Tag = "y";
            this.pU_PlayerBox.Text = "游戏迷和工作狂";
            this.pU_PlayerBox.UseVisualStyleBackColor = true;
            this.pU_PlayerBox.CheckedChanged += new System.EventHandler(this.pU_YuDongMoShi_CheckedChanged);
            // MouseHover is raised once after the pointer rests on the control. It fires again
            // only after the pointer leaves and re-enters, so ShowDingShiInfo runs at most once
            // per visit.
            this.pU_PlayerBox.MouseHover += new System.EventHandler(ShowDingShiInfo);
            // 
            // pU_fourteenBox
            // 
            this.pU_fourteenBox.AutoSize = true;
            this.pU_fourteenBox.BackColor = System.Drawing.Color.Transparent;
            this.pU_fourteenBox.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.pU_fourteenBox.Location = new System.Drawing.Point(45, 95);
            this.pU_fourteenBox.Name = "pU_fourteenBox";
            this.pU_fourteenBox.Size = new System.Drawing.Size(95, 16);
            this.pU_fourteenBox.TabIndex = 5;
            this.pU_fourteenBox.Tag = "e";
            this.pU_fourteenBox.Text = "14岁以下儿童";
            this.pU_fourteenBox.UseVisualStyleBackColor = true;
            this.pU_fourteenBox.MouseHover += new System.EventHandler(ShowDingShiInfo);
            this.pU_fourteenBox.CheckedChanged += new System.EventHandler(this.pU_YuDongMoShi_CheckedChanged);
            // 
            // pU_eighteenBox
            // 
            this.pU_eighteenBox.AutoSize = true;
            this.pU_eighteenBox.BackColor = System.Drawing.Color.Transparent;
            this.pU_eighteenBox.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.pU_eighteenBox.Location = new System.Drawing.Point(254, 95);
            this.pU_eighteenBox.Name = "pU_eighteenBox";
            this.pU_eighteenBox.Size = new System.Drawing.Size(107, 16);
            this.pU_eighteenBox.TabIndex = 4;
            this.pU_eighteenBox.Tag = "q";
            this.pU_eighteenBox.Text = "18岁以下青少年";
            this.pU_eighteenBox.UseVisualStyleBackColor = true;
            this.pU_eighteenBox.MouseHover += new System.EventHandler(ShowDingShiInfo);
            this.pU_eighteenBox.CheckedChanged += new System.EventHandler(this.pU_YuDongMoShi_CheckedChanged);
            // 
            // pU_TimeJianGEBox
            // 
            this.pU_TimeJianGEBox.AutoSize = true;
            this.pU_TimeJianGEBox.BackColor = System.Drawing.Color.Transparent;
            this.pU_TimeJianGEBox.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.pU_TimeJianGEBox.Location = new System.Drawing.Point(45, 128);
            this.pU_TimeJianGEBox.Name = "pU_TimeJianGEBox";
            this.pU_TimeJianGEBox.Size = new System.Drawing.Size(149, 16);
            this.pU_TimeJianGEBox.TabIndex = 3;
            this.pU_TimeJianGEBox.Tag = "j";
            // The trailing colon leads into PU_JianGeTimePicker, which sits immediately to the
            // right at x 195.
            this.pU_TimeJianGEBox.Text = "固定启动间隔时间:";
            this.pU_TimeJianGEBox.UseVisualStyleBackColor = true;
            this.pU_TimeJianGEBox.CheckedChanged += new System.EventHandler(this.pU_YuDongMoShi_CheckedChanged);
            // 
            // pU_OFFICEBox
            // 
            this.pU_OFFICEBox.AutoSize = true;
            this.pU_OFFICEBox.BackColor = System.Drawing.Color.Transparent;
            this.pU_OFFICEBox.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.pU_OFFICEBox.Location = new System.Drawing.Point(45, 62);
            this.pU_OFFICEBox.Name = "pU_OFFICEBox";
            this.pU_OFFICEBox.Size = new System.Drawing.Size(83, 16);
            this.pU_OFFICEBox.TabIndex = 2;
            this.pU_OFFICEBox.Tag = "o";
            this.pU_OFFICEBox.Text = "办公室白领";
            this.pU_OFFICEBox.UseVisualStyleBackColor = true;
            this.pU_OFFICEBox.MouseHover += new System.EventHandler(ShowDingShiInfo);
            this.pU_OFFICEBox.CheckedChanged += new System.EventHandler(this.pU_YuDongMoShi_CheckedChanged);
            // 
            // pU_ControlLab
            // 
            this.pU_ControlLab.AutoSize = true;
            this.pU_ControlLab.BackColor = System.Drawing.Color.Transparent;
            this.pU_ControlLab.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            // The two bold 12-point headers sit at y 21: this one at x 506 above the option
            // column, pU_SportChangeLab at x 155 above the mode grid. Both set identical leave and
            // mouse colours, so hovering does not change their look.
            this.pU_ControlLab.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.pU_ControlLab.ForeColor = System.Drawing.Color.Black;
            this.pU_ControlLab.LeaveColor = System.Drawing.Color.Black;
            this.pU_ControlLab.Location = new System.Drawing.Point(506, 21);
            this.pU_ControlLab.MouseColor = System.Drawing.Color.Black;
            this.pU_ControlLab.Name = "pU_ControlLab";
            this.pU_ControlLab.Size = new System.Drawing.Size(76, 16);
            this.pU_ControlLab.TabIndex = 1;
            this.pU_ControlLab.Text = "家长控制";
            this.pU_ControlLab.URL = null;
            this.pU_ControlLab.Tag = "Control";
            // 
            // pU_SportChangeLab
            // 
            this.pU_SportChangeLab.AutoSize = true;
            this.pU_SportChangeLab.BackColor = System.Drawing.Color.Transparent;
            this.pU_SportChangeLab.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pU_SportChangeLab.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.pU_SportChangeLab.ForeColor = System.Drawing.Color.Black;
            this.pU_SportChangeLab.LeaveColor = System.Drawing.Color.Black;
            this.pU_SportChangeLab.Location = new System.Drawing.Point(155, 21);
            this.pU_SportChangeLab.MouseColor = System.Drawing.Color.Black;
            this.pU_SportChangeLab.Name = "pU_SportChangeLab";
            this.pU_SportChangeLab.Size = new System.Drawing.Size(76, 16);
            this.pU_SportChangeLab.TabIndex = 0;
            this.pU_SportChangeLab.Text = "运动模式";
            this.pU_SportChangeLab.URL = null;
            this.pU_SportChangeLab.Tag = "Control";
            // 
            // PU_ControlSavetimer
            // 
            this.PU_ControlSavetimer.Interval = 1000;
            this.PU_ControlSavetimer.Tick += new System.EventHandler(this.PU_ControlSavetimer_Tick);
        }
    }
}
