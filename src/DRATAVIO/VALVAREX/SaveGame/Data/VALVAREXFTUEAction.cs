using System;
using System.Collections;
using GameLibrary.Core.Utils.CustomYields;

namespace DRATAVIO.VALVAREX.SaveGame.Data
{
    /// <summary>
    /// A first-time hint: triggered, it shows for a while and is then done (or stays pending when
    /// repeated, until discarded); discarded, it is done without being shown.
    /// </summary>
    [Serializable]
    public class VALVAREXFTUEAction
    {
        private const float DISPLAY_SECONDS = 5f;

        public bool ActionIsDone;

        //-----------------------------------------------------------------------------

        public IEnumerator Trigger( Action _onDone = null, bool _repeat = false )
        {
            yield return new Wait4SecondsRealtime(DISPLAY_SECONDS);

            if (!_repeat)
            {
                ActionIsDone = true;
            }
            if (_onDone != null)
            {
                _onDone();
            }
        }

        public IEnumerator Discard()
        {
            ActionIsDone = true;
            yield break;
        }
    }
}
