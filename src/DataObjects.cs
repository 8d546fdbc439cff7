/*
 * Defines the plain data passed between toy commands and their results. It covers enums for
 * command kinds, touch modes, connection states and result states, and classes for device info,
 * errors, commands and feedback samples. Each of the three command subclasses fixes its kind
 * twice: the constructor writes the inherited type, and a hiding type property returns the same
 * constant, so reads through the base class or the subclass agree.
 */
using UnityEngine;
using SimpleJSON;

namespace Brilenor.UnityKit.Android
{
    /// <summary>
    /// As with the other enums here that have no explicit numbers, the default value is the first
    /// member, so an uninitialised field reads ERROR.
    /// </summary>
    public enum SearchToysResultType
    {
        ERROR,
        FINISH
    }

    public class DeviceTypeUpdateInfo
    {
        public string type;
        public string macAddress;
        public int version;
        public string toyVersion;
    }

    public class SearchingErrorData
    {
        public string code;
        public string msg;
    }

    /// <summary>
    /// Every member has an explicit number, so adding or reordering members leaves existing values
    /// unchanged; the values fall into the bands 1–8, 101–112, 201–202 and 301.
    /// </summary>
    public enum BrilenorCommandType
    {
        GET_DEVICEINFO = 1,
        GET_BATTERY = 2,
        GET_POSITION = 3,
        START_FEEDBACK = 4,
        STOP_FEEDBACK = 5,
        GET_TOUCHMODE = 6,
        GET_TOUCH_VALUE = 7,
        GET_TOUCH_LEVEL = 8,

        VIBRATE = 101,
        VIBRATE1 = 102,
        VIBRATE2 = 103,
        VIBRATE3 = 104,
        ROTATE = 105,
        PUMP = 106,
        THRUSTRING = 107,
        FINGERING = 108,
        SET_POSITION = 109,
        SET_TOUCHMODE = 110,
        SET_TOUCH_LEVEL = 111,
        OSCILLATE = 112,

        THRUST_AND_DEPTH = 201,
        SET_TOUCH_VALUE = 202,
        STROKE = 301
    }

    /// <summary>
    /// No member has the value 4, so casting 4 to this enum gives a value that matches no named
    /// member.
    /// </summary>
    public enum TouchModeOfMission2
    {
        Mode_Btn = 0,
        Mode_Touch_Deep = 1,
        Mode_Touch_Speed = 2,
        Mode_Feedback_Normal = 3,
        Mode_Feedback_Deep = 5
    }

    public enum ToyStatus
    {
        CONNECTING, CONNECTED, CONNECTFAILED, DISCONNECT, DISCOVERED
    }

    public enum CommandResultType
    {
        SUCCESS, ERROR
    }

    public class BrilenorCommand
    {
        public BrilenorCommandType type { get; set; }
        public int value { get; set; }
    }

    public class BrilenorSolaceCommand : BrilenorCommand
    {
        public BrilenorSolaceCommand()
        {
            // Sets the inherited property as well, so code holding this object as a
            // BrilenorCommand also sees THRUST_AND_DEPTH.
            base.type = BrilenorCommandType.THRUST_AND_DEPTH;
        }

        /// <summary>
        /// The empty private setter discards any write, so this view always reads THRUST_AND_DEPTH;
        /// code holding the object as BrilenorCommand can still overwrite base.type, after which
        /// the two views disagree.
        /// </summary>
        public new BrilenorCommandType type { get { return BrilenorCommandType.THRUST_AND_DEPTH; } private set { } }

        public int thrust;

        public int depth;
    }

    public class BrilenorMission2Command : BrilenorCommand
    {
        public BrilenorMission2Command()
        {
            base.type = BrilenorCommandType.SET_TOUCH_VALUE;
        }

        public new BrilenorCommandType type { get { return BrilenorCommandType.SET_TOUCH_VALUE; } private set { } }

        public int level;

        public int strength;
    }

    public class BrilenorSolaceProCommand : BrilenorCommand
    {
        public BrilenorSolaceProCommand()
        {
            base.type = BrilenorCommandType.STROKE;
        }

        public new BrilenorCommandType type { get { return BrilenorCommandType.STROKE; } private set { } }

        public int level;
        public int strokeLow;
        public int strokeHigh;
    }

    public class FeedBackDataForMission2
    {
        public int direction { get; set; }
        public int speed { get; set; }
        public int position { get; set; }
    }

    /// <summary>
    /// It has the same fields as FeedBackDataForMission2 but is a separate type, so a list of one
    /// cannot be passed where a list of the other is expected.
    /// </summary>
    public class FeedBackDataForSolacePro
    {
        public int direction { get; set; }
        public int speed { get; set; }
        public int position { get; set; }
    }

    public class CommandErrorData
    {
        public string toyId;
        public string code;
        public string message;
    }
}
