/*
 * Outside the web player, Awake exits at once. In the web player it checks the page's absolute URL
 * and the player's source value against each entry of authorizedContexts, using that entry's own
 * comparison method for each value.
 */
using UnityEngine;

public class SecuredWebApp : MonoBehaviour {

	public AuthorizedContext[] authorizedContexts;

	private void Awake() {
		//
		//Access to the absolute URL and the src value are security-sensitive because attackers could lead to application impersonation.
		//For example, this could be used to hijack user authentication credentials.
		//
		if (Application.isWebPlayer == false) {
			return;
		}

		bool	isValidAbsoluteURL = false;
		bool	isValidSrcValue = false;

		// The first entry whose URL and source value both match ends Awake early.
		foreach (AuthorizedContext authorizedContext in this.authorizedContexts) {

			switch (authorizedContext.absoluteURLComparisonMethod) {

				case ContextComparisonMethod.Equals:
					// All of these comparisons are case-sensitive.
					isValidAbsoluteURL = Application.absoluteURL.Equals (authorizedContext.absoluteURL);
					break;

				case ContextComparisonMethod.StartsWith:
					isValidAbsoluteURL = Application.absoluteURL.StartsWith (authorizedContext.absoluteURL);
					break;

				case ContextComparisonMethod.EndsWith:
					isValidAbsoluteURL = Application.absoluteURL.EndsWith (authorizedContext.absoluteURL);
					break;

			}
            
			switch (authorizedContext.srcValueComparisonMethod) {

				case ContextComparisonMethod.Equals:
					isValidSrcValue = Application.srcValue.Equals (authorizedContext.srcValue);
					break;

				case ContextComparisonMethod.StartsWith:
					isValidSrcValue = Application.srcValue.StartsWith  (authorizedContext.srcValue);
					break;

				case ContextComparisonMethod.EndsWith:
					isValidSrcValue = Application.srcValue.EndsWith (authorizedContext.srcValue);
					break;

			}
            
			if (isValidAbsoluteURL && isValidSrcValue) {
				return;
			}
			
		}

	}

}
