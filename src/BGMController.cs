/*
 * Plays background music clips in random order with a random silence between them, at the player's
 * saved music volume.
 */
using System.Collections.Generic;
using UnityEngine;

public class BGMController : MonoBehaviour {
    public static BGMController current;//singleton
    public List<AudioClip> musicTracks;
    public AudioSource musicSource;
    public Vector2 minMaxDelay;
    public float timeTillPlay;
    void Awake() {
        current = this;
    }
    // Start is called before the first frame update
    void Start() {
        musicSource.volume = PlayerController.current.PD.musicVolume;
        // The first delay is drawn from twice the minimum up to the maximum. For example,
        // minMaxDelay (10, 60) gives a wait of 20 to 60 seconds before the first track.
        timeTillPlay = Random.Range(minMaxDelay.x * 2, minMaxDelay.y);
    }
    public void FixedUpdate() {
        if (!musicSource.isPlaying) {
            timeTillPlay -= Time.fixedDeltaTime;
            if (timeTillPlay <= 0) {
                // The clip that just finished goes back into the pool before the draw. The drawn
                // clip is removed while it plays, so the pool plus the current clip hold every
                // track.
                if (musicSource.clip != null) musicTracks.Add(musicSource.clip);
                int index = Random.Range(0, musicTracks.Count);
                musicSource.clip = musicTracks[index];
                musicTracks.RemoveAt(index);
                musicSource.Play();
                timeTillPlay = Random.Range(minMaxDelay.x, minMaxDelay.y);
            }
        }
    }
}
