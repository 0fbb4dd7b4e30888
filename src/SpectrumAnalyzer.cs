/*
 * Every _TimeInterval seconds, reads 128 spectrum bins from the AudioSource, averages the log of
 * each quarter and takes its magnitude. It then passes six scaled values to delegateFunction,
 * which Equalizer sets.
 */
using UnityEngine;

public class SpectrumAnalyzer : MonoBehaviour {

	public delegate void SpectrumAnalyzerDelegate (float[] volumeArr);
	public SpectrumAnalyzerDelegate delegateFunction;
	float freq1SetVariance;
	float freq2SetVariance;
	float freq3SetVariance;
	float freq4SetVariance;
	float mfCount;
	public float _TimeInterval = 0.5f;
	float[] returnArray = new float[6];

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(mfCount < _TimeInterval)
		{
			mfCount+= Time.deltaTime;
			return;
		}
		
		freq1SetVariance = 0;
		freq2SetVariance = 0;
		freq3SetVariance = 0;
		freq4SetVariance = 0;
		mfCount = 0;
		int MAX_SAMPLE_SIZE =128;
		float[] spectrum = new float[MAX_SAMPLE_SIZE];
		
		// Reads channel 0 with a Blackman-Harris window; Unity requires a power-of-two length,
		// which 128 is.
		audio.GetSpectrumData(spectrum,0,FFTWindow.BlackmanHarris);
		
		int i = 1;
		
		while (i <= MAX_SAMPLE_SIZE) {
		
			// The log of a value below 1 is negative, and a zero bin gives negative infinity.
			float currentSample = Mathf.Log(spectrum[i-1]);
			
			if(i <= MAX_SAMPLE_SIZE/4)
			{
				freq1SetVariance+= currentSample;
			}
			else if(i <= MAX_SAMPLE_SIZE/2)
			{
				freq2SetVariance+= currentSample;
			}
			else if(i <= (3 * MAX_SAMPLE_SIZE)/4)
			{
				freq3SetVariance+= currentSample;
			}
			else if(i <= (MAX_SAMPLE_SIZE))
			{
				freq4SetVariance+= currentSample;
			}
			
			i++;
		}
		
		// Each quarter holds 32 bins, so this gives the mean log per quarter; after Abs, quieter
		// bands with bins below 1 give larger values.
		freq1SetVariance/= MAX_SAMPLE_SIZE/4f;
		freq2SetVariance/= MAX_SAMPLE_SIZE/4f;
		freq3SetVariance/= MAX_SAMPLE_SIZE/4f;
		freq4SetVariance/= MAX_SAMPLE_SIZE/4f;
		
		freq1SetVariance = Mathf.Abs(freq1SetVariance);
		freq2SetVariance = Mathf.Abs(freq2SetVariance);
		freq3SetVariance = Mathf.Abs(freq3SetVariance);
		freq4SetVariance = Mathf.Abs(freq4SetVariance);
		
		returnArray[0] = freq1SetVariance/10;
		returnArray[1] = freq2SetVariance/20;
		returnArray[2] = freq3SetVariance/20;
		returnArray[3] = (freq4SetVariance-10)/5;
		returnArray[4] = (freq2SetVariance-5)/10;
		returnArray[5] = (freq3SetVariance-5)/10;

		if (delegateFunction != null) {
			// The same array instance is passed on every call and overwritten each interval.
			delegateFunction(returnArray);
		}
	}
}
