/*
 * Current user state: the user set by Initialize, role, screen aspect, auth token and a session
 * object.
 */
namespace evvoLin.Platform.Mobile.BL
{
    public interface IUserContext
    {
        string ScreenAspect { get; }
        string Role { get; set; }
        User User { get; }

        void Initialize(User user);
        object SessionContainer { get; }

        string AuthToken { get; set; }
    }
}
