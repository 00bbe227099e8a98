using UnityEngine;

/// <summary>
/// The AudioSource is required because Start and the analysis read it directly.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class AudioAnalyser : MonoBehaviour {
	public AudioClip sound;
	public float audioStartTime = 0.0f;
	
    /// <summary>
    /// Unity's spectrum call needs a power of two between 64 and 8192.
    /// </summary>
    const int qSamples = 1024;  // array size
    public float refValue = 0.1f;
    public float rmsValue;   // sound level - RMS
    public float dbValue;    // sound level - dB
    public float pitchValue; // sound pitch - Hz

    private float[] samples; // audio samples
    private float[] spectrum; // audio spectrum
	
	public float threshold = 0.02f;	
	
	public Color currentColor = Color.white;
	
	// Use this for initialization
	void Start () {
		// Loops from audioStartTime so the analysis always has live output to read.
		audio.loop = true;
		audio.clip = sound;
		audio.time = audioStartTime;
		audio.Play();
		
		samples = new float[qSamples];
        spectrum = new float[qSamples];
	}
	

	void Update () {
		// Stats keep their last values while nothing is playing.
		if (audio.isPlaying) {
			GetAudioStats();
		}
	}
	
	 void GetAudioStats () {
 
        // Get sound level - samples
        audio.GetOutputData(samples, 0);
		
        int i;
        float sum = 0;
        for (i = 0; i < qSamples; i++)
        {
            sum += samples[i] * samples[i]; // sum squared samples
        }
        // Root mean square of the 1024 samples from channel 0.
        rmsValue = Mathf.Sqrt(sum / qSamples); // rms = square root of average
        // Level relative to refValue: rms 0.1 gives 0 dB, rms 0.01 gives -20 dB.
        dbValue = 20 * Mathf.Log10(rmsValue / refValue); // calculate dB
        // Silence gives log10(0), negative infinity, so the level is floored.
        if (dbValue < -160) dbValue = -160; // clamp it to -160dB min
 
        // Get sound spectrum
        audio.GetSpectrumData(spectrum, 0, FFTWindow.BlackmanHarris);
        float maxV = 0;
        var maxN = 0;
        for (i = 0; i < qSamples; i++)
        { // find max
            // Bins at or below threshold are ignored; if none pass, maxN stays 0 and pitch is 0.
            if (!(spectrum[i] > maxV) || !(spectrum[i] > threshold))
                continue;
 
            maxV = spectrum[i];
            maxN = i; // maxN is the index of max
        }
		
        float freqN = maxN; // pass the index to a float variable
        // Needs both neighbours, so the first and last bins are not refined.
        if (maxN > 0 && maxN < qSamples - 1) { // interpolate index using neighbours
            float dL = spectrum[maxN-1] / spectrum[maxN];
            float dR = spectrum[maxN+1] / spectrum[maxN];
            freqN += 0.5f * (dR*dR - dL*dL);
        }
		
		// The 1024 bins span 0 to 24000 Hz, about 23.44 Hz per bin, so bin 10 reads about 234 Hz.
		pitchValue = freqN * (24000.0f) / qSamples; // convert index to frequency
    }
	
}
