using GameLibrary.Core.SaveGame.Data;

namespace GameLibrary.Core.App
{
    /// <summary>
    /// Holds the user playing: the saved one, or on a first start a new one made from the new
    /// user's save that ships with the game (SaveGame/NewUser.json), saved at once.
    /// </summary>
    public class UserManager
    {
        public UserData GetCurrentUser { get; private set; }

        //-----------------------------------------------------------------------------

        public void LoadCurrentUser()
        {
            GameApp app = GameApp.Instance;

            GetCurrentUser = app.LoadUser();
            if (GetCurrentUser == null)
            {
                GetCurrentUser = app.LoadNewUser();
                app.RequestSaveGame();
            }
        }
    }
}
