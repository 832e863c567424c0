/*
 * Event handlers for the main form's parental-control panel. Each one turns a UI change into a
 * PU_Control held in controlCC, writes it with BinaryFormatter to Paths.ControlPath, and flashes
 * an "已保存" tooltip by setting ControlMes and enabling TimeMes. The schedule controls (mode radio
 * buttons, interval picker, six time/combo pairs) save at once and refresh RunVideo through
 * GetSportTime. Option checkboxes save later: PU_ControlSavetimer's tick clones controlCC into
 * oldcontrolCC, rereads the boxes, saves, and then ChangeControl reacts to the fields that differ
 * from that copy. The rest handles the password gate, the game and video buttons, and a feedback
 * panel built at runtime by AdvanceUI.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Windows.Forms;
using Microsoft.Win32;
using NewControl;
using MelteLix;
using PU_Video;
using PUBLIC;

namespace GALNOFEN
{
 public partial class Pu_Main : Form
 {
  #region 控制设置面板事件
  /// <summary>
  /// Hover image for the label that raised the event. A sender that is not a PU_Label gets its
  /// image set on a new, unattached label, so nothing visible changes. Exceptions are swallowed.
  /// </summary>
  private void pU_Label2_MouseMove(object sender, MouseEventArgs e)
  {
   try
   {
    PU_Label mylab = new PU_Label();
    if (sender is PU_Label)
    {
     mylab = sender as PU_Label;
    }
    mylab.Image = Properties.Resources.G_73_22_anniu_1;
   }
   catch (Exception ex) { }
  }


  /// <summary>
  /// Restores the normal image (_0) that pU_Label2_MouseMove swapped for the hover image (_1).
  /// </summary>
  private void pU_ChangePWDLab_MouseLeave(object sender, EventArgs e)
  {
   try
   {
    PU_Label mylab = new PU_Label();
    if (sender is PU_Label)
    {
     mylab = sender as PU_Label;
    }
    mylab.Image = Properties.Resources.G_73_22_anniu_0;
   }
   catch (Exception ex) { }
  }


  /// <summary>
  /// The radio button's Tag picks the mode. "z" enables the six time/combo pairs and resets them to
  /// 10:00, 12:00, 14:00, 16:00, 17:00 and 20:00, each with combo entry 1. Any other tag disables
  /// the pairs and, unless ReadUI is set, saves a fresh PU_Control built from that tag.
  /// </summary>
  private void pU_YuDongMoShi_CheckedChanged(object sender, EventArgs e)
  {

   // The fallback RadioButton is unchecked, so a sender of another type passes through without
   // effect.
   RadioButton myrd = new RadioButton();
   if (sender is RadioButton)
   {
    myrd = sender as RadioButton;

   }
   try
   {
    // CheckedChanged also fires on the button being unchecked; only the newly checked one acts.
    if (myrd.Checked)
    {
     string rbtag = myrd.Tag.ToString();
     if (rbtag == "z")
     {
      TimerandProgram(true);
      dateTimePicker1.Value = new DateTime(2011, 1, 28, 10, 0, 0, 0);
      comboBox1.SelectedIndex = 1;
      dateTimePicker2.Value = new DateTime(2011, 1, 28, 12, 0, 0, 0);
      comboBox2.SelectedIndex = 1;
      dateTimePicker3.Value = new DateTime(2011, 1, 28, 14, 0, 0, 0);
      comboBox3.SelectedIndex = 1;
      dateTimePicker4.Value = new DateTime(2011, 1, 28, 16, 0, 0, 0);
      comboBox4.SelectedIndex = 1;
      dateTimePicker5.Value = new DateTime(2011, 1, 28, 17, 0, 0, 0);
      comboBox5.SelectedIndex = 1;
      dateTimePicker6.Value = new DateTime(2011, 1, 28, 20, 0, 0, 0);
      comboBox6.SelectedIndex = 1;
     }
     else
     {
      // TimerandProgram always disables the interval picker, so the "j" case has to re-enable it
      // afterwards.
      TimerandProgram(false);
      if (rbtag == "j")
      {
       PU_JianGeTimePicker.Enabled = true;
      }
      if (!ReadUI)
      {
       controlCC = new PU_Control(rbtag);
       if (rbtag == "j")
       {
        // The interval is stored as one Starttime entry with "分钟" stripped, so "30分钟" becomes
        // "30".
        controlCC.Starttime = new string[] { PU_JianGeTimePicker.Text.Replace("分钟", "") };
       }
       BinaryFormatter formatter = new BinaryFormatter();
       // FileMode.Create truncates the file, so each save replaces the whole stored control.
       FileStream fs = new FileStream(Paths.ControlPath, FileMode.Create); formatter.Serialize(fs, controlCC); fs.Close();
       ControlMes = sender as RadioButton;
       if (pU_Label1.Visible)
       {
        toolTip1.Show("  已保存  ", pU_Label1, 500);
       }
       TimeMes.Enabled = true;
       readToUI();
       // RunVideo is rebuilt from the saved control, and ShowDingShiInfo lists it in the tooltip.
       RunVideo = GetSportTime(controlCC.Mode, controlCC.Starttime, controlCC.DingShiOrGuDing);
      }
     }

    }
   }
   catch (Exception exc) { }
  }
  /// <summary>
  /// Lists each RunVideo entry on its own line. When there is exactly one entry, it adds "每间隔",
  /// Starttime[0] and "执行一次"; with Starttime {"30"} the text ends "每间隔30执行一次".
  /// </summary>
  private void ShowDingShiInfo(object sender, EventArgs e)
  {
   RadioButton myrd = new RadioButton();
   if (sender is RadioButton)
   {
    myrd = sender as RadioButton;
   }
   if (myrd.Checked)
   {
    string infomation = "定时启动运行时间是:\r\n";
    for (int i = 0; i < RunVideo.Length; i++)
    {
     infomation += RunVideo[i] + "\r\n";
    }
    if (RunVideo.Length == 1)
    {
     infomation += "每间隔";
     infomation += controlCC.Starttime[0];
     infomation += "执行一次";
    }
    toolTip1.SetToolTip(myrd, infomation);
   }
  }
  /// <summary>
  /// Turns a saved schedule into the list of run times shown to the user. When fixedTimes is set, the
  /// entries are returned as given, minus one leading '0' each, and the strip is made in place on
  /// the caller's array. An empty entry throws at times[i][0].
  /// </summary>
  private string[] GetSportTime(string mode, string[] times, bool fixedTimes)
  {
   // dt starts at the current time and is shared across all pairs, so each run of generated times
   // continues from where the previous one stopped.
   ArrayList minutesArr = new ArrayList();
   DateTime dt = DateTime.Now;
   if (fixedTimes)
   {
    for (int i = 0; i < times.Length; i++)
    {
     if (times[i][0] == '0')
     {
      times[i] = times[i].Substring(1, times[i].Length - 1);
     }
    }
    return times;
   }

   // In mode "y", times is read as start, step-in-minutes, next-start, and so on; i advances by 2
   // so each next-start also serves as the following start.
   if (mode == "y")
   {

    for (int i = 0; i < times.Length - 1; i = i + 2)
    {

     // A pair only produces times when its step is not "0" and an end value follows it. Otherwise
     // dt skips ahead times[0] hours.
     if (times[i + 1] != "0" && i + 2 < times.Length)
     {
      // The count is (end - start) * 60 / step, using integer division. With {"8","30","10"} at
      // 9:00 this gives 4 entries: 9:30, 10:00, 10:30 and 11:00. With a step of 45, (10-8)*60/45
      // gives only 2.
      for (int j = 0; j < (int.Parse(times[i + 2]) - int.Parse(times[i])) * 60 / int.Parse(times[i + 1]); j++)
      {
       dt = dt.AddMinutes(int.Parse(times[i + 1]));
       minutesArr.Add(dt.ToShortTimeString());
      }

     }
     else
     {
      dt = dt.AddMinutes(int.Parse(times[0]) * 60);
     }
    }
   }
   else
   {
    // Any other mode yields one time, now plus times[0] minutes. At 9:00 with "30" that is 9:30.
    minutesArr.Add(DateTime.Now.AddMinutes(int.Parse(times[0])).ToShortTimeString());
   }
   // If no pair produced a time, the result is an empty array.
   return (string[])minutesArr.ToArray(typeof(string));

  }
  /// <summary>
  /// Enables or disables all six time/combo pairs together. It always disables the interval picker
  /// and sets it to index 3.
  /// </summary>
  private void TimerandProgram(bool enabled)
  {
   comboBox1.Enabled = enabled;
   comboBox2.Enabled = enabled;
   comboBox3.Enabled = enabled;
   comboBox4.Enabled = enabled;
   comboBox5.Enabled = enabled;
   comboBox6.Enabled = enabled;
   dateTimePicker1.Enabled = enabled;
   dateTimePicker2.Enabled = enabled;
   dateTimePicker3.Enabled = enabled;
   dateTimePicker4.Enabled = enabled;
   dateTimePicker5.Enabled = enabled;
   dateTimePicker6.Enabled = enabled;
   PU_JianGeTimePicker.Enabled = false;
   PU_JianGeTimePicker.SelectedIndex = 3;
  }
  /// <summary>
  /// Unless ReadUI is set, any text change replaces controlCC with a new "j" control that holds the
  /// stripped interval. This does not check which mode radio button is selected.
  /// </summary>
  private void PU_JianGeTimePicker_TextChanged(object sender, EventArgs e)
  {
   if (!ReadUI)
   {
    controlCC = new PU_Control("j");
    controlCC.Starttime = new string[] { PU_JianGeTimePicker.Text.Replace("分钟", "") };
    BinaryFormatter formatter = new BinaryFormatter();
    FileStream fs = new FileStream(Paths.ControlPath, FileMode.Create); formatter.Serialize(fs, controlCC); fs.Close();
    ControlMes = PU_JianGeTimePicker;
    if (pU_Label1.Visible)
    {
     toolTip1.Show("  已保存  ", pU_Label1, 500);
    }
    TimeMes.Enabled = true;
    RunVideo = GetSportTime(controlCC.Mode, controlCC.Starttime, controlCC.DingShiOrGuDing);
   }
  }
  /// <summary>
  /// Only saves through checkSave while the custom mode box is checked.
  /// </summary>
  private void dateTimePicker6_ValueChanged(object sender, EventArgs e)
  {
   if (pU_ZiDingYiBox.Checked)
   {
    checkSave();
   }
  }

  /// <summary>
  /// Same condition as dateTimePicker6_ValueChanged.
  /// </summary>
  private void comboBox6_TextChanged(object sender, EventArgs e)
  {
   if (pU_ZiDingYiBox.Checked)
   {
    checkSave();
   }
  }

  /// <summary>
  /// Does not save directly. The delayed save in checkControl reads PU_DingShiTimePicker when the
  /// timer ticks.
  /// </summary>
  private void PU_DingShiTimePicker_ValueChanged(object sender, EventArgs e)
  {
   PU_ControlSavetimer.Enabled = true;
   ControlMes = pU_Label1;
   if (pU_Label1.Visible)
   {
    toolTip1.Show("  已保存  ", pU_Label1, 500);
   }
   TimeMes.Enabled = true;
  }


  /// <summary>
  /// Rebuilds the custom schedule from the six pairs and saves it if at least one pair is usable.
  /// </summary>
  private void checkSave()
  {
   try
   {
    if (!ReadUI)
    {
     DateTimePicker[] times = new DateTimePicker[] { dateTimePicker1, dateTimePicker2, dateTimePicker3, dateTimePicker4, dateTimePicker5, dateTimePicker6 };
     ComboBox[] combos = new ComboBox[] { comboBox1, comboBox2, comboBox3, comboBox4, comboBox5, comboBox6 };
     ArrayList usetime = new ArrayList();
     ArrayList usebox = new ArrayList();
     // sportCodes and sportTimes are rebuilt on every check and cleared together, so they stay
     // parallel to usetime and usebox.
     if (sportCodes.Count > 0)
     {
      sportCodes.Clear();
      sportTimes.Clear();
     }
     for (int i = 0; i < combos.Length; i++)
     {

      // Pairs whose combo is empty or still shows "选择运动操" are skipped.
      if ((combos[i].Text != "选择运动操") && (combos[i].Text != ""))
      {
       for (int j = 0; j < usetime.Count; j++)
       {
        // Together, the two compares reject any time within 10 minutes of an earlier chosen time,
        // either side and including exactly 10. For example, 10:00 against 10:10 passes both tests
        // and is rejected, while 10:00 against 10:11 is accepted.
        if ((DateTime.Compare(DateTime.Parse(times[i].Text), DateTime.Parse(usetime[j].ToString()).AddMinutes(10)) <= 0))
        {
         if ((DateTime.Compare(DateTime.Parse(times[i].Text).AddMinutes(10), DateTime.Parse(usetime[j].ToString())) >= 0))
         {
          MessageBox.Show("间隔时间不能低于10分钟未保存");
          // Returning here saves nothing and leaves sportCodes and sportTimes partly filled; the
          // next check clears them.
          return;
         }
        }
       }
       usetime.Add(times[i].Text);
       usebox.Add(combos[i].Text);
       // Combo entry n maps to item n-1, so entry 1 is item 0. An index of 0 would give -1, which
       // throws into the empty catch.
       sportCodes.Add(solutionItemList1.ItemCollections[combos[i].SelectedIndex - 1].Code);
       sportTimes.Add(solutionItemList1.ItemCollections[combos[i].SelectedIndex - 1].ePicture.Strings[0]);
      }

     }
     // With no usable pair, nothing is written and the previous file stays.
     if (usetime.Count > 0 && usebox.Count > 0)
     {
      // An existing "z" control is reused, so its other settings survive; any other mode is
      // replaced by a fresh "z" control.
      if (controlCC.Mode != "z")
      {
       controlCC = new PU_Control("z");
      }
      controlCC.Starttime = (string[])usetime.ToArray(typeof(string));
      controlCC.SportCase = (string[])usebox.ToArray(typeof(string));
      controlCC.SportCode = (string[])sportCodes.ToArray(typeof(string));
      controlCC.SportTime = (string[])sportTimes.ToArray(typeof(string));
      BinaryFormatter formatter = new BinaryFormatter();
      FileStream fs = new FileStream(Paths.ControlPath, FileMode.Create); formatter.Serialize(fs, controlCC); fs.Close();
      ControlMes = pU_ZiDingYiBox;
      if (pU_Label1.Visible)
      {
       toolTip1.Show("  已保存  ", pU_Label1, 500);
      }
      TimeMes.Enabled = true;
      RunVideo = GetSportTime(controlCC.Mode, controlCC.Starttime, controlCC.DingShiOrGuDing);
     }

    }
   }
   catch (Exception ex) { }
  }

  /// <summary>
  /// Shared handler for the option checkboxes. Checking pU_LetForgetBox first asks through
  /// PICMES(5). If the dialog confirms, the box is unchecked again. Otherwise AutoCheck is set
  /// false, which keeps the box checked against further clicks. While ReadUI is set it is locked
  /// without asking.
  /// </summary>
  private void pU_CheckBox16_CheckedChanged(object sender, EventArgs e)
  {

   PU_CheckBox curpu = sender as PU_CheckBox;
   if (curpu.Name == pU_LetForgetBox.Name && curpu.Checked)
   {
    if (!ReadUI)
    {
     PICMES frm = new PICMES(5);
     if (frm.showDlg())
     {
      // Unchecking here raises CheckedChanged again. That nested call skips this branch and goes
      // straight to the timer.
      curpu.Checked = false;
      curpu.AutoCheck = true;
     }
     else
     {
      curpu.AutoCheck = false;
     }

    }
    else
    {
     curpu.AutoCheck = false;
    }
   }
   // Saving is deferred to PU_ControlSavetimer, so several box changes before the tick are saved
   // once.
   PU_ControlSavetimer.Enabled = true;
   ControlMes = sender as PU_CheckBox;
   if (pU_Label1.Visible)
   { toolTip1.Show("  已保存  ", pU_Label1, 500); }
   TimeMes.Enabled = true;
  }


  /// <summary>
  /// Disabling first makes the timer one-shot. checkControl must run before ChangeControl because
  /// it sets oldcontrolCC.
  /// </summary>
  private void PU_ControlSavetimer_Tick(object sender, EventArgs e)
  {
   PU_ControlSavetimer.Enabled = false;
   checkControl();
   ChangeControl();
  }

  /// <summary>
  /// Both Checked and Indeterminate count as on.
  /// </summary>
  private bool isChecked(NewControl.PU_CheckBox s)
  {
   if (s.CheckState == CheckState.Unchecked)
   {
    return false;
   }
   return true;
  }
  /// <summary>
  /// True maps to Indeterminate, not Checked. isChecked reads both as on.
  /// </summary>
  private CheckState toCheckState(bool f)
  {
   if (f)
   {
    return CheckState.Indeterminate;
   }
   return CheckState.Unchecked;
  }

  private void checkControl()
  {
   try
   {
    // The clone taken before the boxes are read is the baseline ChangeControl compares against.
    oldcontrolCC = (PU_Control)controlCC.Clone();
    controlCC.StopDelCase = isChecked(pU_StopDelSportBox);
    controlCC.StopChangeMode = isChecked(pU_StopChangeSportBox);
    controlCC.StopOut = isChecked(pU_StopOutBox);

    controlCC.TimeShutDown = isChecked(pU_TimeToShutDBox);
    if (controlCC.TimeShutDown)
    {
     // in the short time format PU_Alive_Tick compares it with ("9:30", not the picker's "09:30")
     controlCC.ShutTime = PU_DingShiTimePicker.Value.ToShortTimeString();
    }
    else
    {
     // With shutdown off, the stored time is a fixed "11:00" rather than the picker's value.
     controlCC.ShutTime = "11:00";
    }
    controlCC.Record = isChecked(pU_RecordTXTBox);
    controlCC.OverTime = isChecked(pU_OverTimeBox);
    controlCC.OutNeedPWD = isChecked(pU_OutNeedPWDBox);
    controlCC.unisNeedPWD = isChecked(pU_UninsNeedPWDBox);
    controlCC.ForgetPWD = isChecked(pU_LetForgetBox);
    controlCC.AuroStart = isChecked(pU_AutoStartBox);
    BinaryFormatter formatter = new BinaryFormatter();
    FileStream fs = new FileStream(Paths.ControlPath, FileMode.Create);
    formatter.Serialize(fs, controlCC);
    fs.Close();
   }
   catch (Exception ex) { }
  }
  /// <summary>
  /// The first three blocks also run whenever ReadUI is set, so the UI matches the loaded values.
  /// The password and autostart blocks run only on an actual change.
  /// </summary>
  private void ChangeControl()
  {
   if (ReadUI || oldcontrolCC.StopDelCase != controlCC.StopDelCase)
   {
    if (controlCC.StopDelCase)
    {
     pU_DelSportLab.Enabled = false;
    }
    else
    {
     pU_DelSportLab.Enabled = true;
    }
   }
   if (ReadUI || oldcontrolCC.StopChangeMode != controlCC.StopChangeMode)
   {
    // Reads the checkbox itself; isChecked gives the same result that went into StopChangeMode.
    if (pU_StopChangeSportBox.CheckState != CheckState.Unchecked)
    {
     pU_OFFICEBox.Enabled = false;
     pU_PlayerBox.Enabled = false;
     pU_fourteenBox.Enabled = false;
     pU_eighteenBox.Enabled = false;

     // Locks the mode radio buttons, the interval picker and, in custom mode, the six pairs.
     pU_TimeJianGEBox.Enabled = false;
     PU_JianGeTimePicker.Enabled = false;
     pU_ZiDingYiBox.Enabled = false;
     if (pU_ZiDingYiBox.Checked)
     {
      TimerandProgram(false);
     }
    }
    else
    {
     pU_OFFICEBox.Enabled = true;
     pU_PlayerBox.Enabled = true;
     pU_fourteenBox.Enabled = true;
     pU_eighteenBox.Enabled = true;

     // The interval picker is not re-enabled here; the "j" branch of pU_YuDongMoShi_CheckedChanged
     // does that.
     pU_TimeJianGEBox.Enabled = true;

     pU_ZiDingYiBox.Enabled = true;
     if (pU_ZiDingYiBox.Checked)
     {
      TimerandProgram(true);
     }
    }
   }
   if (ReadUI || oldcontrolCC.Record != controlCC.Record)
   {
    pU_ViewRecordLab.Enabled = controlCC.Record;
   }
   // Turning this option on passes the current PU_PWD to StaticImpot.PU_RegistryKey; turning it
   // off passes true and an empty string.
   if (oldcontrolCC.unisNeedPWD != controlCC.unisNeedPWD)
   {
    if (controlCC.unisNeedPWD)
    {
     StaticImpot.PU_RegistryKey("pwd", false, StaticImpot.PU_PWD);
    }
    else
    {
     StaticImpot.PU_RegistryKey("pwd", true, "");
    }

   }
   if (oldcontrolCC.ForgetPWD != controlCC.ForgetPWD)
   {
    // 24 letters (no l or o) plus the digits 2 to 9 make 32 characters. Since 256 is a multiple of
    // 32, each byte picks evenly; byte 200 gives 200 % 32 = 8, which is 'i'. Turning ForgetPWD off
    // does nothing in this method.
    string pwdchars = "abcdefghijkmnpqrstuvwxyz23456789";
    if (controlCC.ForgetPWD)
    {
     byte[] rnd = new byte[8];
     using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
     {
      rng.GetBytes(rnd);
     }
     // Each of eight random bytes picks one of 32 characters. The password is stored without
     // being shown; 找回密码 mails it.
     char[] pwdstring = new char[rnd.Length];
     for (int t = 0; t < rnd.Length; t++)
     {
      pwdstring[t] = pwdchars[rnd[t] % pwdchars.Length];
     }
     string pwd = new string(pwdstring);
     PU_XML.Update(Paths.PwdPath, "//PWD", "", pwd);
     StaticImpot.PU_PWD = pwd;
    }

   }
   // Autostart is applied and logged only on a user change, never while ReadUI is set.
   if (!ReadUI)
   {
    if (oldcontrolCC.AuroStart != controlCC.AuroStart)
    {
     StaticImpot.AutoStart(controlCC.AuroStart);
     Log.WriteLog(Paths.RecordPath, DateTime.Now.ToLocalTime().ToString() + "修改开机启动");
    }
   }
  }
  #endregion

  #region 登录家长控制
  /// <summary>
  /// Swaps the password prompt for the management labels and enables every option box, then logs
  /// the login.
  /// </summary>
  private void EnterControlFormPWD()
  {
   PWDtextBox1.Visible = false;
   pU_ControlPwdLab.Visible = false;
   pU_ReSetLab.Visible = false;
   pU_ChuShiMiMaTiShiLab.Visible = false;
   pU_SureLab.Visible = false;

   pU_FindPWDLab.Visible = false;
   pU_ChangeEmailLab.Visible = true;
   pU_ChangePWDLab.Visible = true;
   pU_ClearPWDLab.Visible = true;
   pU_ViewRecordLab.Visible = true;
   PU_DingShiTimePicker.Enabled = true;
   pU_AutoStartBox.Enabled = true;
   pU_LetForgetBox.Enabled = true;
   pU_RecordTXTBox.Enabled = true;
   pU_OverTimeBox.Enabled = true;
   pU_TimeToShutDBox.Enabled = true;
   pU_UninsNeedPWDBox.Enabled = true;
   pU_OutNeedPWDBox.Enabled = true;
   pU_StopOutBox.Enabled = true;
   pU_StopChangeSportBox.Enabled = true;
   pU_StopDelSportBox.Enabled = true;
   Log.WriteLog(Paths.RecordPath, DateTime.Now.ToLocalTime().ToString() + "登录家长控制成功");
  }
  private void pU_SureLab_Click(object sender, EventArgs e)
  {
   PU_SurePerclick();
  }
  /// <summary>
  /// The typed text must equal StaticImpot.PU_PWD exactly. On failure with ForgetPWD set, a
  /// different tip is shown and nothing is logged. The box is cleared in both failure cases.
  /// </summary>
  private void PU_SurePerclick()
  {

   if (StaticImpot.PU_PWD == PWDtextBox1.Text)
   {
    EnterControlFormPWD();
   }
   else
   {
    if (controlCC.ForgetPWD)
    {
     toolTip1.Show("你已经选择了故意忘记密码", PWDtextBox1, 500);
    }
    else
    {
     toolTip1.Show("密码错误", PWDtextBox1, 500);
     Log.WriteLog(Paths.RecordPath, DateTime.Now.ToLocalTime().ToString() + "登录家长控制失败");
    }
    ControlMes = PWDtextBox1;
    PWDtextBox1.Text = "";
    TimeMes.Enabled = true;
   }
  }
  /// <summary>
  /// A result of 1 unlocks pU_LetForgetBox. AutoCheck is restored before Checked is cleared, and
  /// the resulting CheckedChanged schedules the save.
  /// </summary>
  private void pU_FindPWDLab_Click(object sender, EventArgs e)
  {
   Log.WriteLog(Paths.RecordPath, DateTime.Now.ToLocalTime().ToString() + "使用找回密码功能");
   SendSU frm = new SendSU();
   if (frm.showDlg() == 1)
   {
    pU_LetForgetBox.AutoCheck = true;
    pU_LetForgetBox.Checked = false;
   }
  }
  #endregion





  #region 家长控制菜单
  //查看控制日志
  private void pU_ViewRecordLab_Click(object sender, EventArgs e)
  {
   // Opens the log viewer only when recording is on and the record file exists.
   if (controlCC.Record)
   {
    if (!File.Exists(Paths.RecordPath))
    {
     return;
    }
    ViewRecord frm = new ViewRecord();
    frm.Show();
   }
  }

  /// <summary>
  /// Removes the stored password, clears the registry value, sets PU_PWD to a built-in default, and
  /// unlocks the forget option before logging.
  /// </summary>
  private void pU_ClearPWDLab_Click(object sender, EventArgs e)
  {
   File.Delete(Paths.PwdPath);
   StaticImpot.PU_RegistryKey("pwd", true, "");
   StaticImpot.PU_PWD = "123456";
   pU_UninsNeedPWDBox.Checked = false;
   pU_LetForgetBox.AutoCheck = true;
   pU_LetForgetBox.Checked = false;
   Log.WriteLog(Paths.RecordPath, DateTime.Now.ToLocalTime().ToString() + "清空密码操作");
   pU_ControlPerClick();

  }

  private void pU_ChangePWDLab_Click(object sender, EventArgs e)
  {
   // The dialog is told whether the uninstall password option is on.
   ChangePWD frm = new ChangePWD(controlCC.unisNeedPWD);
   frm.ShowDialog();
  }

  private void pU_ChangeEmailLab_Click(object sender, EventArgs e)
  {
   ChangeEmail frm = new ChangeEmail();
   frm.ShowDialog();
  }
  //忘记密码的重置
  private void pU_ReSetLab_Click(object sender, EventArgs e)
  {
   SetPWD frm = new SetPWD();
   frm.tagFlag = "reset";
   if (frm.showDlg() == 1)
   {
    EnterControlFormPWD();
    pU_ReSetLab.Visible = false;
   }
  }
  #endregion
  #region keypress事件
  /// <summary>
  /// The Enter key submits the password the same way as the confirm label does.
  /// </summary>
  private void PWDtextBox1_KeyPress(object sender, KeyPressEventArgs e)
  {
   if (e.KeyChar == '\r')
   {
    PU_SurePerclick();
   }
  }
  #endregion

  #region 玩游戏
  private void pU_PlayQKBtn_Click(object sender, EventArgs e)
  {
   BtnSelect = 3;
   pu_PlayPerclick();

  }
  /// <summary>
  /// Picks a random item (upper bound exclusive) and plays it in the main panel, with its duration
  /// parsed from ePicture.Strings[0]. With no items, indexing throws into the empty catch.
  /// </summary>
  private void pu_PlayPerclick()
  {
   try
   {
    clickLab(pU_PlayQKBtn, true);
    ClosePlayer();
    Random rd = new Random();
    int i = rd.Next(0, solutionItemList1.ItemCollections.Count);
    IsViewControl("video", false, false, PU_MainRongQi.Panel1);
    IsViewControl("video", true, true, PU_MainRongQi.Panel1);
    pU_PlayLab.Enabled = false;
    pU_PlayQKBtn.Enabled = false;
    string[] files = FromCodeGetInfo(solutionItemList1.ItemCollections[i].Code);
    long duration = StaticImpot.TimeStringToNumber(solutionItemList1.ItemCollections[i].ePicture.Strings[0]);
    PU_VideoTitle.Text = "  " + solutionItemList1.ItemCollections[i].Title;
    VideoInit(Paths.PU_Gd, Paths.PU_Gd, false, StaticImpot.PU_PWD, files, duration, solutionItemList1.ItemCollections[i].Code, false, false);
    if (!TimerToPlay.Enabled)

    {
     TimerToPlay.Enabled = true;
    }

   }
   catch (Exception ex)
   {

   }
  }
  #endregion

  #region 看视频
  private void pU_VideoBtn_Click(object sender, EventArgs e)
  {
   try
   {
    // When Detect3264 returns "64", the separate PU_Video.exe is started from the startup folder;
    // otherwise the in-process Video form is used. Errors are shown in a message box.
    if (StaticImpot.Detect3264() == "64")
    {
     System.Diagnostics.Process.Start(System.IO.Path.Combine(Application.StartupPath, "PU_Video.exe"));
    }
    else
    {
     pU_VideoPerclik();
    }
   }
   catch (System.Exception ex)
   {
    MessageBox.Show(ex.Message);
   }
  }
  private void pU_VideoPerclik()
  {
   // Any earlier Video window is closed and disposed, so only one exists at a time.
   if (PU_video != null)
   {
    PU_video.Close();
    PU_video.Dispose();
    PU_video = null;
   }
   PU_video = new Video();
   PU_video.Show();

   if (!TimerToPlay.Enabled)
   {
    TimerToPlay.Enabled = true;
   }

  }
  #endregion












  #region 取消 发送意见 AdvanceUI
  private void melteLixBtn_Click(object sender, EventArgs e)
  {
   melteLixPerClick();
  }
  /// <summary>
  /// Shows the feedback controls tagged "yijian". The text box stays read-only until
  /// PU_SendText_Click unlocks it.
  /// </summary>
  private void melteLixPerClick()
  {
   clickLab(melteLixBtn, true);
   ClosePlayer();
   IsViewControl("yijian", false, false, PU_MainRongQi.Panel1);
   IsViewControl("yijian", true, true, PU_MainRongQi.Panel1);
   PU_SendText.ReadOnly = true;
   if (!TimerToPlay.Enabled)
   {
    TimerToPlay.Enabled = true;
   }
  }
  /// <summary>
  /// Creates the four feedback controls, tags each "yijian" and adds them to Panel1. TelText starts
  /// hidden.
  /// </summary>
  private void AdvanceUI()
  {
   PU_SendText = new TextBox();


   PU_Sendmes = new PU_Label();
   MesLab = new Label();
   TelText = new TextBox();
   PU_Sendmes.Location = new Point(300, 400);

   PU_Sendmes.Name = "PU_Sendmes";
   PU_Sendmes.Size = new System.Drawing.Size(120, 26);
   PU_Sendmes.TextAlign = ContentAlignment.MiddleCenter;
   PU_Sendmes.TabIndex = 1;
   PU_Sendmes.Text = "发送";
   // "yijian" is the same name melteLixPerClick passes to IsViewControl.
   PU_Sendmes.Tag = "yijian";
   PU_Sendmes.BackgroundImage = Properties.Resources.G_120_26_anniu_0;
   PU_Sendmes.Click += new EventHandler(PU_Sendmes_Click);


   // MesLab
   MesLab.AutoSize = true;
   MesLab.BackColor = System.Drawing.Color.Transparent;
   MesLab.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
   MesLab.ForeColor = System.Drawing.Color.Red;
   MesLab.Text = "非常感谢您的支持，请留下你的联系方式:";
   MesLab.Location = new Point(50, 373);
   MesLab.Size = new Size();
this.MesLab.Name = "MesLab";
this.MesLab.Size = new Size(150, 21);
this.MesLab.TabIndex = 8;
    MesLab.Tag = "yijian";
// PU_SendText
this.PU_SendText.BackColor = Color.FromKnownColor(KnownColor.Control);
this.PU_SendText.Location = new Point(50, 50);
this.PU_SendText.Multiline = true;
this.PU_SendText.Name = "PU_SendText";
this.PU_SendText.ReadOnly = true;
this.PU_SendText.Size = new Size(600, 300);
this.PU_SendText.TabIndex = 3;
this.PU_SendText.Tag = "yijian";
this.PU_SendText.Text = "非常感谢您提出的宝贵意见！\r\n我们会在第一时间去阅读您的宝贵意见，\r\n请留下您的联系方式，使我们能够回复您。\r\n\r\n点击这里进行输入！";
this.PU_SendText.Click += new EventHandler(this.PU_SendText_Click);
this.TelText.Location = new Point(300, 370);
this.TelText.Name = "TelText";
this.TelText.Size = new Size(161, 21);
this.TelText.TabIndex = 4;
    TelText.Tag = "yijian";
TelText.UseSystemPasswordChar = false;
TelText.Visible = false;
PU_MainRongQi.Panel1.Controls.Add(PU_SendText);
 PU_MainRongQi.Panel1.Controls.Add(PU_Sendmes);
 PU_MainRongQi.Panel1.Controls.Add(TelText);
 PU_MainRongQi.Panel1.Controls.Add(MesLab);
  



  }
  /// <summary>
  /// Sends only after the box has been unlocked by a click and holds more than 2 non-blank
  /// characters. It then restores the prompt, relocks the box and resets the button. The else-if
  /// covers exactly the opposite case and shows a hint instead.
  /// </summary>
  private void PU_Sendmes_Click(object sender, EventArgs e)
  {

   {
    if ((!PU_SendText.ReadOnly) && PU_SendText.Text.Trim().Length > 2)
    {
     PU_Sendmes.Text = "正在发送";
     PU_Sendmes.Enabled = false;
     StaticImpot.SendMail("用户信息反馈", " ", PU_SendText.Text + "联系方式" + TelText.Text, "Y", "feedback@mail.example");
     PU_SendText.Text = "";
     TelText.Text = "";
     PU_SendText.Text = "非常感谢您提出的宝贵意见！\r\n我们会在第一时间去阅读您的宝贵意见，\r\n请留下您的联系方式，使我们能够回复您。\r\n\r\n点击这里进行输入！";
     IsViewControl("12321", false, false, PU_MainRongQi.Panel1);
     clickLab(null, true);
     BtnSelect = 0;
     PU_SendText.ReadOnly = true;
     PU_Sendmes.Text = "发送";
     PU_Sendmes.Enabled = true;
     pictureBox1.Visible = true;

    }
    else if (PU_SendText.ReadOnly || PU_SendText.Text.Trim().Length <= 2)
    {
     ControlMes = PU_Sendmes;
     toolTip1.SetToolTip(PU_Sendmes, "请认真输入意见");
     TimeMes.Enabled = true;
    }
   }
  }
  /// <summary>
  /// The first click clears the prompt text and unlocks the box; later clicks leave the user's text
  /// alone.
  /// </summary>
  private void PU_SendText_Click(object sender, EventArgs e)
  {
   if (PU_SendText.ReadOnly)
   {
    PU_SendText.ReadOnly = false;
    PU_SendText.Text = "";
   }
  }

  #endregion

 }
}
