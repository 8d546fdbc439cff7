using UnityEngine;

namespace Brilenor.UnityKit.Android
{
    /// <summary>
    /// Empty class with no members; nothing in the kit references it.
    /// </summary>
    public class CallBack
    {
        
    }
}
