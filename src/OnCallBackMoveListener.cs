/*
 * Forwards each moveWaggle call from the Java interface named in the constructor to the delegate
 * stored by initCallBack.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
namespace Brilenor.UnityKit.Android
{
    public class OnCallBackMoveListener : AndroidJavaProxy
    {
        UnityAction<String> onCallBackMoveListener;

        public void initCallBack(UnityAction<String> func)
        {
            onCallBackMoveListener = func;
        }
        public OnCallBackMoveListener() : base("com.brilenor.sdklibrary.callBack.OnCallBackMoveListener") { }

        /// <summary>
        /// Named to match the Java method; the proxy dispatches by name.
        /// </summary>
        void moveWaggle(string level){
            if(onCallBackMoveListener != null){
                onCallBackMoveListener(level);
            }
        }
    }
}
