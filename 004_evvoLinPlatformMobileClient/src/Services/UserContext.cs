namespace evvoLin.Platform.Mobile.Client.Services
{
    using System.Net;

    using evvoLin.Platform.Mobile.BL;

    /// <summary>The user context.</summary>
    /// <seealso cref="evvoLin.Platform.Mobile.BL.IUserContext"/>
    public class UserContext : IUserContext
    {
        /// <summary>The cleanup.</summary>
        private readonly UserCleanup _cleanup;

        /// <summary>The settings.</summary>
        private readonly ISettings _settings;

        /// <summary>The system info.</summary>
        private readonly ISystemInfo _systemInfo;

        /// <summary>The user.</summary>
        private User _user;
	
        /// <summary>The auth token.</summary>
        private string authToken;

        /// <summary>Initializes a new instance of the <see cref="UserContext"/> class.</summary>
        /// <param name="cleanup">The cleanup.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="systemInfo">The system info.</param>
        public UserContext(UserCleanup cleanup, ISettings settings, ISystemInfo systemInfo)
        {
            _cleanup = cleanup;
            _settings = settings;
            _systemInfo = systemInfo;
        }

        /// <summary>Gets the user.</summary>
        public User User
        {
            get
            {
                return _user;
            }
        }

        /// <summary>Initializes the specified user.</summary>
        /// <param name="user">The user.</param>
        public void Initialize(User user)
        {
            // The user is stored before the null check, so passing null clears the current user.
            _user = user;

            if (user == null)
            {
                return;
            }

            // Switching to a different login runs the cleanup before the new credentials are
            // saved.
            if (_settings.Login != user.Login)
            {
                _cleanup.Cleanup();
            }

            _settings.Login = user.Login;
            _settings.Password = user.Password;
        }

        /// <summary>Gets or sets the role.</summary>
        /// <returns>The <see cref="string"/>.</returns>
        public string Role { get; set; }

        /// <summary>Gets the session container.</summary>
        /// <returns>The <see cref="object"/>.</returns>
        public object SessionContainer
        {
            get
            {
                // The cookie container is static, so every UserContext shares it.
                return container;
            }
        }

        /// <summary>Gets the screen aspect.</summary>
        /// <returns>The <see cref="string"/>.</returns>
        public string ScreenAspect
        {
            get
            {
                return _systemInfo.ScreenAspect;
            }
        }

        /// <summary>Gets or sets the auth token.</summary>
        public string AuthToken
        {
            get
            {
                // Falls back to the stored token only when remembering is on and no token is held
                // in memory.
                if (string.IsNullOrEmpty(authToken) && _settings.Remember)
                {
                    authToken = _settings.AuthToken;
                }

                return authToken;
            }

            set
            {
                // The stored token is null after a logout, so it is compared without calling a
                // method on it.
                if (_settings.Remember && !string.Equals(_settings.AuthToken, value))
                {
                    _settings.AuthToken = value;
                }

                authToken = value;
            }
        }

        /// <summary>The container.</summary>
        private static readonly CookieContainer container = new CookieContainer();
    }
}
