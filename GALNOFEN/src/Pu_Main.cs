/*
 * Declares the state of the main window form Pu_Main as fields of a partial class. This includes
 * Win32 animation flag values with a user32 AnimateWindow import, the controls of the main screen,
 * settings page, lock screen and video pages, and booleans and arrays that track login, download
 * and playback state. Every field starts at its language default except the few initialised here:
 * isStartRun is true, and bAllTasksCompleted, disableLogon, disableLogout and isTrueClosed are
 * false. The only behaviour is Dispose, which releases the component container before handing off
 * to the base Form.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using Microsoft.Win32;
using System.Xml.Serialization;
using DownloadMag;
using System.Media;
using System.Threading;
using System.Runtime.InteropServices;
using NewControl;




namespace GALNOFEN
{
    /// <summary>
    /// 主界面为整体界面，上方有5个按钮，功能按钮全部为右侧切换功能，例如皮休课堂按钮按下以后右侧直接切换到相应的功能，方便用户控制
    /// </summary>
    public partial class Pu_Main : Form
    {
        #region 声明数据

        //Show/Hide Any form ! (Like Windows 95)
        public const Int32 AW_HOR_POSITIVE = 0x00000001; // 从左向右打开窗口  
        /// <summary>
        /// The AnimateWindow flags are single bits meant to be OR-ed together; for example AW_SLIDE
        /// | AW_HOR_NEGATIVE is 0x00040002, a slide from right to left. The horizontal and vertical
        /// direction flags are ignored when AW_CENTER or AW_BLEND is set.
        /// </summary>
        public const Int32 AW_HOR_NEGATIVE = 0x00000002;
        public const Int32 AW_VER_POSITIVE = 0x00000004; // 从上到下打开窗口    
        public const Int32 AW_VER_NEGATIVE = 0x00000008;
        public const Int32 AW_CENTER = 0x00000010; // 展开式   
        public const Int32 AW_HIDE = 0x00010000; // 隐藏窗口   
        public const Int32 AW_ACTIVATE = 0x00020000; // 激活窗口在调用AnimateWindow函数进行动态展开及最小化时不能使用 
        public const Int32 AW_SLIDE = 0x00040000;  // 滑动类 
        public const Int32 AW_BLEND = 0x00080000; //淡入淡出  
        /// <summary>
        /// Windows sends message 0x0011 to top-level windows when the user session is ending, such
        /// as at logoff or shutdown, asking whether the session may end.
        /// </summary>
        private const int WM_QUERYENDSESSION = 0x0011;
        /// <summary>
        /// AnimateWindow plays a show or hide animation on the given window handle over dwTime
        /// milliseconds, using the OR-ed AW_ flags. It returns false when it fails, for example
        /// when the window is already in the requested visible or hidden state.
        /// </summary>
        [DllImport("user32 ", EntryPoint = "AnimateWindow", CharSet = CharSet.Auto)]
        public static extern bool AnimateWindow(IntPtr hwnd, int dwTime, int dwFlags);

        #region 界面控件

        /// <summary>
        /// Components registered with this container are disposed in Dispose. The field may be
        /// null, which is why Dispose checks it before use.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private SplitContainer PU_MainRongQi;
        private PU_Label pU_SportBtn;
        private PU_Label pU_ControlBtn;
        private PU_Label pU_PlayQKBtn;
        private PU_Label pU_VideoBtn;
        private PU_Label melteLixBtn;
        private System.Windows.Forms.Timer TimeMes;
        private Utilities.UI.SolutionItemList solutionItemList1;
        private PU_Label pU_PlayLab;
        private PU_Label pU_ChangeSportLab;
        private PU_Label pU_DelSportLab;
        private PU_Label pU_Why;
        private PU_Label pU_Mini;
        private PU_Label pU_Shut;
        private System.Windows.Forms.Timer TimerToPlay;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.ComponentModel.BackgroundWorker backgroundWorker2;
        private System.Windows.Forms.Timer PU_Alive;
        private NotifyIcon notifyIcon1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem tsmiHelp;
        private ToolStripMenuItem tsmiMinToNotify;
        private ToolStripMenuItem tsmiExit;
        private PictureBox pictureBox1;
        private ToolTip toolTip1;
        private System.Windows.Forms.Timer dowloadRefreshTimer;
        private PU_Label pU_Label1;
        private ToolStripMenuItem tsmiAbout;
        private ToolStripMenuItem tsmiOperate;
        private ToolStripMenuItem tsmiSolution;
        private ToolStripMenuItem tsmiParentControl;
        private ToolStripMenuItem tsmiVideo;
        private ToolStripMenuItem tsmiPlayNow;
        private ToolStripMenuItem tsmiSuggest;

        #endregion


        #region 参数

        #region 自定义属性

        //开机是否显示离开模式界面
        bool isStartRun = true;
        //是否登陆成功
        bool logonSucceed;


        Utilities.UI.SolutionItemList solutionItemList2;


        #endregion
        //是否所有下载任务已完成
        bool bAllTasksCompleted = false;
        #endregion




        DownloadMag.Download downloader;



        #region ui相关


        #region 设置界面控件

        //播放器选择
        private RadioButton pU_PlayerBox;
        private RadioButton pU_fourteenBox;
        private RadioButton pU_eighteenBox;
        private RadioButton pU_TimeJianGEBox;
        private RadioButton pU_OFFICEBox;

        private PU_Label pU_ControlLab;
        private PU_Label pU_SportChangeLab;
        //离开跳转方式
        private RadioButton pU_ZiDingYiBox;
        //开机跳转到离开
        private PU_CheckBox pU_AutoStartBox;
        //离开模式互斥
        private PU_CheckBox pU_LetForgetBox;
        //记录健康数据
        private PU_CheckBox pU_RecordTXTBox;
        //离开模式超时强制结束本次运动时间控制
        private PU_CheckBox pU_OverTimeBox;
        //运动结束时间到关机
        private PU_CheckBox pU_TimeToShutDBox;
        //卸载时需要设置运动模块密码
        private PU_CheckBox pU_UninsNeedPWDBox;
        private PU_CheckBox pU_OutNeedPWDBox;
        //强行退出运动时自动统计记录
        private PU_CheckBox pU_StopOutBox;
        //禁止修改运动时长和时间间隔
        private PU_CheckBox pU_StopChangeSportBox;
        //禁止删除以后的运动计划
        private PU_CheckBox pU_StopDelSportBox;


        //重置管理员密码
        private PU_Label pU_ReSetLab;
        //初始密码提示
        private PU_Label pU_ChuShiMiMaTiShiLab;
        private DateTimePicker dateTimePicker5;
        private DateTimePicker dateTimePicker4;
        private DateTimePicker dateTimePicker3;
        private DateTimePicker dateTimePicker2;
        private DateTimePicker dateTimePicker1;
        private ComboBox comboBox6;
        private ComboBox comboBox5;
        private ComboBox comboBox4;
        private ComboBox comboBox3;
        private ComboBox comboBox2;
        private ComboBox comboBox1;
        private PU_Label pU_ChangePWDLab;
        private DateTimePicker dateTimePicker6;
        private DateTimePicker PU_DingShiTimePicker;
        private PU_Label pU_ChangeEmailLab;
        private PU_Label pU_ClearPWDLab;
        private PU_Label pU_ViewRecordLab;
        private TextBox PWDtextBox1;
        private PU_Label pU_ControlPwdLab;


        #endregion
        DataSet PU_BanGongDS;

        #region 设置界面寻找密码相关
        private PU_Label pU_SureLab;
        private PU_Label pU_FindPWDLab;
        #endregion



        private ComboBox PU_JianGeTimePicker;

        #region 锁屏界面 数据
        private LinkLabel PU_FGELLab;



        private System.Windows.Forms.Timer PU_ControlSavetimer;



        private PU_Control controlCC;

        private bool IsConm;

        private TextBox PU_SendText;
        private TextBox TelText;
        /// <summary>
        /// 控件 发送至手机控件
        /// </summary>
        private PU_Label PU_Sendmes;

        private Label MesLab;
        private Control ControlMes;



        private PXPlayer.PlayerForm PU_Player;
        private PU_Video.Video PU_video;
        /// <summary>
        /// 全屏显示
        /// </summary>
        private PU_Label PU_FullScreen;

        private PU_Label PU_Close;
        private PU_Label PU_VideoTitle;

        private MelteLix.TTips ttips;


        #endregion

        #region 记录管理数据

        private string[] RecordTitle;

        private bool bUpdate;

        private string[] RecordCode;
        #endregion


        #region 视频管理界面 数据

        private string[] RunVideo;
        /// <summary>
        /// RunVideo is null and PlayIndex is 0 until they are assigned, so indexing RunVideo before
        /// the array is assigned throws a NullReferenceException.
        /// </summary>
        private int PlayIndex;

        #endregion

        #region 静态参数


        /// <summary>
        /// 禁止登录
        /// </summary>
        private bool disableLogon = false;
        /// <summary>
        /// 禁止注销
        /// </summary>
        private bool disableLogout = false;
        /// <summary>
        /// 是否真正关闭软件
        /// </summary>
        private bool isTrueClosed = false;

        #endregion

        #endregion
        #region 左右切换
        Label labelBuffering;
        #endregion

        /// <summary>
        /// 选择键
        /// </summary>
        private int BtnSelect;
        /// <summary>
        /// Starts false as a field default, kept apart from isTrueClosed, which is declared with an
        /// explicit false.
        /// </summary>
        private bool isClickExit;

        #endregion

        /// <summary>
        /// Dispose(true) comes from an explicit Dispose call and also disposes the components
        /// container. Dispose(false) comes from the finalizer, where other managed objects must not
        /// be touched, so only the base Form cleanup runs. base.Dispose is called in both cases so
        /// the window handle and child controls are released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
