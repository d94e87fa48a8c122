namespace evvoLin.Platform.Mobile.BL
{
    /// <summary>
    /// The signed-in user's credentials, stored in the settings by UserContext.Initialize.
    /// </summary>
    public class User
    {
        public string Login { get; set; }

        public string Password { get; set; }
    }
}
