/*
 * Holds one mode's switches and string arrays. It is marked serializable and has a public
 * parameterless constructor, so it can be rebuilt field by field. The string constructor fills in
 * a preset chosen by a one-letter code, and Clone returns a shallow copy that shares its arrays
 * with the original.
 */
using System;
using System.Xml.Serialization;

namespace GALNOFEN
{
    [Serializable]
    public class PU_Control
    {
        /// <summary>
        /// Keeps the exact code given to the string constructor, even when that code matches no
        /// preset.
        /// </summary>
        public string Mode;

        public bool DingShiOrGuDing;
        private string[] _starttime;
        /// <summary>
        /// The array properties only store and return the reference, with no copy or check, so
        /// editing an element changes this object's own array.
        /// </summary>
        public string[] Starttime
        {
            get
            {
                return _starttime;
            }
            set
            {
                _starttime = value;
            }
        }
        /// <summary>
        /// SportCase, SportCode and SportTime are never set by either constructor and stay null
        /// until assigned.
        /// </summary>
        private string[] _sportCase;
        public string[] SportCase
        {
            get
            {
                return _sportCase;
            }
            set
            {
                _sportCase = value;
            }
        }
        private string[] _sportCode;
        public string[] SportCode
        {
            get
            {
                return _sportCode;
            }
            set
            {
                _sportCode = value;
            }
        }
        private string[] _sportTime;
        public string[] SportTime
        {
            get
            {
                return _sportTime;
            }
            set
            {
                _sportTime = value;
            }
        }
        public bool StopDelCase;
        public bool StopChangeMode;
        public bool StopOut;
        public bool OutNeedPWD;
        public bool unisNeedPWD;
        public bool TimeShutDown;
        private string _shutTime;
        /// <summary>
        /// Every preset sets this to the string "0", not to a number.
        /// </summary>
        public string ShutTime
        {
            get
            {
                return _shutTime;
            }
            set
            {
                _shutTime = value;
            }
        }
        public bool OverTime;
        public bool Record;

        public bool ForgetPWD;

        public bool AuroStart;

        /// <summary>
        /// Leaves every field at its default: booleans false, and strings and arrays null.
        /// </summary>
        public PU_Control()
        {

        }
        /// <summary>
        /// Compares value by exact, case-sensitive equality against six codes. Any other string,
        /// including null or an uppercase letter, sets only Mode and leaves the rest as the
        /// parameterless constructor would.
        /// </summary>
        public PU_Control(string value)
        {
            this.Mode = value;
            if (value == "o")
            {
                // Only the o and z presets set DingShiOrGuDing true, and they pair it with six
                // hh:mm strings; the other presets set it false.
                this.DingShiOrGuDing = true;
                Starttime = new string[] {"10:30", "11:50", "14:00", "16:00", "17:50", "20:00" };

                this.StopDelCase = false;
                this.StopChangeMode = false;
                this.StopOut = false;
                this.OutNeedPWD = true;
                this.unisNeedPWD = true;
                this.TimeShutDown = false;
                this.ShutTime = "0";
                this.OverTime = true;
                this.Record = false;
                this.ForgetPWD = false;
                this.AuroStart = true;
            }
            else if (value == "y")
            {
                this.DingShiOrGuDing = false;
                // Nine number strings, unlike the single-element arrays of the e and q presets;
                // the code gives no units or pairing for them.
                Starttime = new string[] {"2", "0", "3", "90", "6", "60","9", "45", "15"};

                this.StopDelCase = false;
                this.StopChangeMode = false;
                this.StopOut = false;
                this.OutNeedPWD = true;
                this.unisNeedPWD = true;
                this.TimeShutDown = false;
                this.ShutTime = "0";
                this.OverTime = false;
                this.Record = false;
                this.ForgetPWD = false;
                this.AuroStart = true;
            }
            else if (value == "e")
            {
                this.DingShiOrGuDing = false;
                // The e and q presets differ only in this value ("30" against "60") and in
                // StopOut, which is true here and false for q.
                Starttime = new string[] { "30" };

                this.StopDelCase = true;
                this.StopChangeMode = false;
                this.StopOut = true;
                this.OutNeedPWD = true;
                this.unisNeedPWD = true;
                this.TimeShutDown = false;
                this.ShutTime = "0";
                this.OverTime = false;
                this.Record = true;
                this.ForgetPWD = false;
                this.AuroStart = true;
            }
            else if (value == "q")
            {
                this.DingShiOrGuDing = false;
                Starttime = new string[] { "60" };

                this.StopDelCase = true;
                this.StopChangeMode = false;
                this.StopOut = false;
                this.OutNeedPWD = true;
                this.unisNeedPWD = true;
                this.TimeShutDown = false;
                this.ShutTime = "0";
                this.OverTime = false;
                this.Record = true;
                this.ForgetPWD = false;
                this.AuroStart = true;
            }
            else if (value == "j")
            {
                // No Starttime is assigned here, so it stays null and readers must allow for that.
                this.DingShiOrGuDing = false;
                this.StopDelCase = false;
                this.StopChangeMode = false;
                this.StopOut = false;
                this.OutNeedPWD = true;
                this.unisNeedPWD = true;
                this.TimeShutDown = false;
                this.ShutTime = "0";
                this.OverTime = true;
                this.Record = false;
                this.ForgetPWD = false;
                this.AuroStart = true;
            }
            else if (value == "z")
            {
                // Gives the same values as o, only with Starttime assigned first; the order has no
                // effect because the setters just store.
                Starttime = new string[] { "10:30", "11:50", "14:00", "16:00", "17:50", "20:00" };

                this.DingShiOrGuDing = true;
                this.StopDelCase = false;
                this.StopChangeMode = false;
                this.StopOut = false;
                this.OutNeedPWD = true;
                this.unisNeedPWD = true;
                this.TimeShutDown = false;
                this.ShutTime = "0";
                this.OverTime = true;
                this.Record = false;
                this.ForgetPWD = false;
                this.AuroStart = true;
            }

        }

        /// <summary>
        /// MemberwiseClone copies field values, so both objects share the string arrays: changing
        /// Starttime[0] on the clone also changes the original. The result is typed object and must
        /// be cast back.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
