/// <summary>
/// Results returned by Ad_Video.LoadAd and the banner loader.
/// </summary>
public enum LoadAdResponse { NoAds, NotInialziedError, Loading, Loaded, Error, Started, Banner_AlreadyExists }
