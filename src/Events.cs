/*
 * Declares closed, non-generic UnityEvent types, one per callback kind, so AddListener and Invoke
 * calls are checked against fixed argument types at compile time; all are internal, so only this
 * assembly can use them.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using UnityEngine.Events;

namespace Brilenor.UnityKit.Android 
{
    internal class OnSendMultipleCommandsEvent : UnityEvent<string, string>
    {

    }

    internal class OnSearchToysResultEvent : UnityEvent<SearchToysResultType, SearchingErrorData>
    {

    }

    internal class OnGetNewToysEvent : UnityEvent<ZenveLinToy>
    {

    }

    internal class OnToysStatusChengedEvent : UnityEvent<string, ToyStatus>
    {

    }

    internal class OnBatteryChangedEvent : UnityEvent<string, int>
    {

    }

    /// <summary>
    /// The payload is typed as object, so a listener must cast it to whatever the invoking code
    /// passes.
    /// </summary>
    internal class OnCommandResultGotEvent : UnityEvent<CommandResultType, object>
    {

    }

    internal class OnDeviceInfoGotEvent : UnityEvent<string, DeviceTypeUpdateInfo>
    {

    }

    internal class OnMission2ModeGotEvent : UnityEvent<TouchModeOfMission2>
    {

    }

    internal class OnMission2DataGotEvent : UnityEvent<List<FeedBackDataForMission2>>
    {
        
    }

    internal class OnMission2CurrentLevelGotEvent : UnityEvent<int>
    {
        
    }

    /// <summary>
    /// The three ints are unnamed, so their meaning and order come only from the code that invokes
    /// this event.
    /// </summary>
    internal class OnMission2LevelValuesGotEvent : UnityEvent<int, int, int>
    {

    }

    internal class OnSolaceProPositionGotEvent : UnityEvent<int, int>
    {

    }

    internal class OnSolaceProDataGotEvent : UnityEvent<List<FeedBackDataForSolacePro>>
    {

    }
}
