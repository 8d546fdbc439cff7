/*
 * Lets Java call into C#: the proxy implements the Java interface named in its constructor and
 * forwards each aidLightStatus call to the delegate stored by initCallBack.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Android;
namespace Brilenor.UnityKit.Android
{
    public class OnCallBackAidLightStatusListener : AndroidJavaProxy
    {
        UnityAction<String, int> onCallBackAidLightStatusListener;

        public void initCallBack(UnityAction<String, int> func)
        {
            onCallBackAidLightStatusListener = func;
        }

        public OnCallBackAidLightStatusListener() : base("com.brilenor.sdklibrary.callBack.OnCallBackAidLightStatusListener") { }

        void aidLightStatus(string toyId, int status){
            // Calls arriving before initCallBack are dropped.
            if(onCallBackAidLightStatusListener != null){
                onCallBackAidLightStatusListener(toyId, status);
            }
        }
    }
}
