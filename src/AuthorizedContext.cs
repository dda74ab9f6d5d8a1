/// <summary>
/// One page context the web player may run in; SecuredWebApp compares Application.absoluteURL and
/// Application.srcValue with it.
/// </summary>
[System.Serializable]
public class AuthorizedContext
{
	public string absoluteURL;
	public ContextComparisonMethod absoluteURLComparisonMethod;
	public string srcValue;
	public ContextComparisonMethod srcValueComparisonMethod;
}

public enum ContextComparisonMethod { Equals, StartsWith, EndsWith }
