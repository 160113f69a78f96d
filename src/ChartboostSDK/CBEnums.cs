namespace ChartboostSDK
{
	/// <summary>
	/// Reasons a Chartboost ad click can fail.
	/// </summary>
	public enum CBClickError
	{
		UriInvalid = 0,
		UriUnrecognized = 1,
		AgeGateFailure = 2,
		Internal = 3,
	}

	// The method should call for updating the current level(location) depth.
	public enum CBLevelType
	{
		// the highest level the user has reached in the game -- "high score" (default)
		HIGHEST_LEVEL_REACHED = 1,
		// the level the user is currently on, in an area with multiple options
		CURRENT_AREA = 2,
		// the character's level if the game uses RPG statistics
		CHARACTER_LEVEL = 3,
		// in a linear game with stages, the current stage... or equivalent
		OTHER_SEQUENTIAL = 4,
		// some other parameter that is not in a linear order
		OTHER_NONSEQUENTIAL = 5
	}

	// Describes the different possible status bar settings your app can have.
	public enum CBStatusBarBehavior
	{
		// (the default) the SDK hides the status bar when showing video, and shows it when done
		Ignore = 0,
		// the SDK hides the status bar when showing video, and shows it when done, unless "back" or "home" is used to exit the view
		RespectButtons = 1,
		// the SDK always respects your app's setting
		Respect = 2
	}
}
