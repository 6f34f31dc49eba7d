/// <summary>
/// Session state kept by SettingsStore.Get/SetCurrentMode. The default value is NotExistedYet, the
/// mode in which the login dialog may sign in by itself. The login sets PermittedThenLogined and
/// every later check reads LoggedIn: one state under two names.
/// </summary>
public enum AppMode
{
    NotExistedYet = 0,
    None = 1,
    LoggedIn = 2,
    PermittedThenLogined = LoggedIn,
    PermittedButAccountLockedWhenLogin = 3,
    Registered = 4,
    LoggedOut = 5,
    NotLoggedIn = 6,
    KickedOut = 7,
    Relogin = 8,
    Expired = 9,
    RDHelper = 10
}
