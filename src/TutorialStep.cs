using UnityEngine;
using UnityEngine.Video;

/// <summary>
///	Represents a single step in a tutorial. Contains all the data for the gameplay step: 
///	How long until the step auto-finishes, the video that plays as this step, and the information
/// displayed as this step.
/// </summary>
[CreateAssetMenu(fileName = "Tutorial Step", menuName = "Data/Tutorial/Tutorial Step")]
public class TutorialStep : ScriptableObject {
	/// <summary>
	/// The video to play during this step.
	/// </summary>
	[SerializeField]
	[Tooltip("The video displayed on this step")]
	private VideoClip video;

	/// <summary>
	/// The video to play during this step.
	/// </summary>
	public VideoClip Video {
		get {
			return video;
		}
	}
	
	/// <summary>
	/// The description to display during this step.
	/// </summary>
	[SerializeField]
	[Tooltip("The text displayed on this step")]
	[Multiline]
	private string text;

	/// <summary>
	/// The description to display during this step.
	/// </summary>
	public string Text {
		get {
			return text;
		}
	}

	/// <summary>
	/// Set only through SetPlayer, so this is null until a player has been handed to the step.
	/// </summary>
	public VideoPlayer Player { get; private set; }

	/// <summary>
	/// Assigns this step's clip and starts preparing it ahead of playback. The player's target
	/// texture is cleared, so it no longer draws into any texture it had before.
	/// </summary>
	public void SetPlayer(VideoPlayer player) {
		player.clip = video;
		player.Prepare();

		Player = player;
		player.targetTexture = null;
	}
}
