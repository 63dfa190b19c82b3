namespace L3
{
	/// <summary>
	/// プラットフォーム
	/// </summary>
	public enum PlatformMode
	{
		Android,
		iOS,
	}
}
