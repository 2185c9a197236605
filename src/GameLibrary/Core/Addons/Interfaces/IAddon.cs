namespace GameLibrary.Core.Addons.Interfaces
{
    /// <summary>
    /// A module of the app, looked up by its token.
    /// </summary>
    public interface IAddon
    {
        string Token { get; }
    }
}
