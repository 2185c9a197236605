using GameLibrary.Core.SaveGame.Data;

namespace GameLibrary.Core.App
{
    /// <summary>
    /// Holds the user playing: the saved one, or a new one created and saved on a first start.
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
                GetCurrentUser = new UserData();
                app.RequestSaveGame();
            }
        }
    }
}
