using DRATAVIO.VALVAREX.SaveGame.Data;
using GameLibrary.Core.App;
using UnityEngine;

namespace DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.ZoneUnlock
{
    /// <summary>
    /// A condition the user's cars must meet for a zone to unlock: whether the current slot meets
    /// it, and its value as shown.
    /// </summary>
    public abstract class Requirement : ScriptableObject
    {
        public abstract bool IsFullilled();

        public abstract string GetDisplayString();

        //-----------------------------------------------------------------------------

        protected static VALVAREXSlot Slot
        {
            get { return GameApp.Instance.UserMgr.GetCurrentUser.GetCurrentSlot<VALVAREXSlot>(); }
        }
    }
}
