/// <summary>
/// Banner sizes to request; the banner command turns any other size into Empty.
/// </summary>
public enum MyBannerSizeEnum {
	Empty,
	Banner_320x50,
	Banner_728x90
}
