namespace evvoLin.Platform.Mobile.BL.Settings
{
    /// <summary>
    /// Each value is the stored row ID, starting at ServerUrl = 1 and counting upward. Inserting or
    /// reordering members renumbers the ones after them and detaches values already stored. Add new
    /// codes only at the end.
    /// </summary>
    public enum SettingCode : long
    {
        ServerUrl = 1,
        StartInformer,
        Version,
        Login,
        Password,
        MaxRequestCount,
        MaxRequestTime,
        MemoryCachePercent,
        MemoryCacheTime,
        MemoryCleanupInterval,
        StartStopRequest,
        CacheLoader,
        DatabaseLoader,
        FileLoader,
        ServiceLoader,
        ScreenAspect,
        Proxy,
        GZipCompress,
        UserEmail,
        UseProxy,
        ProxyLogin,
        ProxyPassword,
        UpdaterFullRedirect,
        PinCode,
        AuthToken,
        Remember,
        PermissionLastUpdate,
        LocalWidgetsPath,
        AutoRestarted,
        ShowStartMessage,
        Tenant,
        LogServiceBufferSize,
        LogServiceClientID,
        IsLogoutNeeded,
        IsStatisticEnabled,
        LuaLogEnabled,
        SaveInformerRequest,
        // Keys of the server's <Settings> element, parsed by name in ScenePresenter and mapped
        // there onto the members above; no row is stored under them.
        STARTINFORMER,
        MAXREQUESTCOUNT,
        VERSION,
        CACHEPERCENT,
        UPDATERFULLREDIRECT,
        FollowExecuterAllowed,
        ReportServer
    }
}
