using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

namespace Calrivex.Lib
{
	/// High Precision Counter managed code 
	/// The Timer class
	/// usage:
	///		HPC t = new HPC();
	///		t.Start();
	///		t.Stop();
	///		string str = "HPC result: " + Convert.ToString(t.Duration);
	///		Console.WriteLine(str);
	///	This will output the time elapsed bewteen Start and Stop to 
	///	the Console window.
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name="FullTrust")] 
	public class HPC
	{
		//Track time using HPC
		private long startTime, stopTime;
		private long freq;
        public bool IsReliable;

		// Constructor
		public HPC()
		{
			init();
		}
		// Initialize private data members
		private void init()
		{
			startTime = 0;
			stopTime  = 0;
			// IsReliable is false when the system offers no performance counter; durations are not
			// meaningful then.
			IsReliable = QueryPerformanceFrequency(out freq);
		}


		// The counter is read through Stopwatch, which uses the system performance counter where
		// there is one and runs on every platform.
		private static bool QueryPerformanceCounter(
			out long lpPerformanceCount)
		{
			lpPerformanceCount = Stopwatch.GetTimestamp();
			return true;
		}

		private static bool QueryPerformanceFrequency(
			out long lpFrequency)
		{
			lpFrequency = Stopwatch.Frequency;
			return Stopwatch.IsHighResolution;
		}
		
		public void Start()
		{
			// let the current thread to finish off whatever it's doing 
			// then we will get the stats without interruption
			System.Threading.Thread.Sleep(0);

			// Readings are in counter ticks; dividing by freq gives seconds, for example 3,000,000
			// ticks at 10,000,000 per second is 0.3.
			QueryPerformanceCounter(out startTime);
		}

		// Record end time
		public string Stop()
		{
			QueryPerformanceCounter(out stopTime);
			// The result is padded on the right to 22 characters.
			return String.Format("{0,-22}", 
				((double)(stopTime - startTime))/freq);
		}

        /// <summary>
        /// Reads elapsed seconds without changing stopTime, so Duration still reflects the last
        /// Stop.
        /// </summary>
        public double CurrentDuration()
        {
            long curTime;
            QueryPerformanceCounter(out curTime);

            return  
                ((double)(curTime - startTime)) / freq;
        }

		// Same as stop, but doesn't record time
		public string Current()
		{
			long endtimer;
			QueryPerformanceCounter(out endtimer);
			return String.Format("{0,-22}",
				((double)(endtimer - startTime))/freq);
		}

		// Get the duration in seconds
		public double Duration
		{
			get
			{
				// Before Stop has been called, stopTime is 0 and this gives a negative value.
				return
					((double)(stopTime-startTime))/freq;
			}
		}


		/// <summary>
		/// Returns a timer that is already running.
		/// </summary>
		public static HPC AutoStart()
		{
			HPC t = new HPC();
			t.Start();
			return t;
		}
	}
}
