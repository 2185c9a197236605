using System;

namespace GameLibrary.Core.SaveGame.Data
{
    /// <summary>
    /// A saved game of the user; the game derives its own.
    /// </summary>
    [Serializable]
    public class Slot
    {
    }
}
