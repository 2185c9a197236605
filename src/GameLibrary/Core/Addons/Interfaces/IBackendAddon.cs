namespace GameLibrary.Core.Addons.Interfaces
{
    /// <summary>
    /// An addon that runs the app's backend services (UI, time, tweaks, rewards...).
    /// </summary>
    public interface IBackendAddon : IAddon
    {
    }
}
