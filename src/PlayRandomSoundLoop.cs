using UnityEngine;
using System.Collections.Generic; //for list

public class PlayRandomSoundLoop : MonoBehaviour {
#region Variables
	public AudioSource SelfAudioSource; //the attached audio source
	public List<AudioClip> AudioLoops = new List<AudioClip>(); //our clips
	#endregion
	
	void Update()
	{
		
	}
}
