/*
 * Runs an animated scene on a background thread. It sets every light to the start colour, stops
 * rumblers and fans, then moves hue and brightness one step per one-second tick towards the end
 * values and back again, with no limit on how many times. A colour is sent only when its
 * whole-number value changes. The loop has no exit of its own: it ends when the thread is aborted,
 * and the abort is cancelled so the thread finishes quietly.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Zentevik.velbeLio.DirectControlUI.velbeLioData;
using Zentevik.velbeLio.DirectControlUI.Properties;

namespace Zentevik.velbeLio.DirectControlUI
{
    class AnimatedSceneRunner
    {
        /// <summary>
        /// In preview mode a leg lasts at most PREVIEW_MAX_DURATION seconds, so a 300 s scene
        /// previews as a 60 s leg while a 20 s scene keeps 20 s.
        /// </summary>
        public AnimatedSceneRunner(bool preview, SceneData sceneData)
        {
            this.sceneData = sceneData;
            if (preview && (this.sceneData.Duration > PREVIEW_MAX_DURATION))
            {
                duration = PREVIEW_MAX_DURATION;
            }
            else
            {
                duration = this.sceneData.Duration;
            }
        }

        /// <summary>
        /// Converts to RGB and passes delay through unchanged: the first colour goes out with 0 and
        /// each later tick with THREAD_TICK_PERIOD.
        /// </summary>
        private void SendColourToAllLights(HSBColour colour, int delay)
        {
            RGBColour rgbColour = ColourConvertor.HSBToRGBColour(colour);
            Report.Log(Report.Source.SceneData, "Setting colour to {0} ({1}) in {2}ms", colour, rgbColour, delay);
            DeviceDatabase.GetInstance().SetAllDevices(rgbColour, delay);
        }

        private void StopAllNonLightDevices()
        {
            // Only Rumbler and Fan devices are stopped; every other type falls through the switch
            // untouched.
            List<DeviceData> overviewDevices = DeviceDatabase.GetInstance().VisibleDevices.GetOverviewDevices();
            foreach (DeviceData device in overviewDevices)
            {
                switch (device.Type)
                {
                    case DeviceType.Rumbler:
                    case DeviceType.Fan:
                        device.Stop();
                        break;                
                }
            }
        }
        
        public void RunMethod()
        {
            try
            {
                float hue;
                float hueStep;
                float intensity;
                float intensityStep;
                float hueStart = (float)sceneData.ColourStart;
                float hueEnd = (float)sceneData.ColourEnd;
                float intensityStart = (float)sceneData.IntensityStart;
                float intensityEnd = (float)sceneData.IntensityEnd;

                HSBColour colour = new HSBColour(sceneData.ColourStart, 100, sceneData.IntensityStart);
                hue = hueStart;
                intensity = intensityStart;

                bool isPastTurningPoint = false;

                // With ticks of 1000 ms, maxCount is the leg length in ticks, for example 5 s *
                // 1000 / 1000 = 5 ticks.
                int maxCount = (int)((duration * 1000.0f) / THREAD_TICK_PERIOD);
                int ticksSoFar = 0;

                // When the direction disagrees with the order of start and end, the other arc of
                // the circle is used: start 300, end 60, Increasing gives false XOR true, so tmp =
                // 360 - 240 = 120 and the hue climbs 300 to 360, wraps, and reaches 60.
                float tmp = (float)Math.Max(hueStart, hueEnd) - (float)Math.Min(hueStart, hueEnd);

                if ((hueStart <= hueEnd) ^ sceneData.ColourDirection == DualSlider.DirectionMode.Increasing)
                {
                    tmp = 360.0f - tmp;
                }

                // Spreading the arc over maxCount ticks reaches the end after one leg; Decreasing
                // walks the same arc downwards.
                hueStep = tmp / maxCount;
                if (sceneData.ColourDirection == DualSlider.DirectionMode.Decreasing)
                {
                    hueStep = -hueStep;
                }

                // Intensity is not circular, so only the direct distance is used and the direction
                // sets the sign.
                float intensityDistance = (float)Math.Max(intensityStart, intensityEnd) - (float)Math.Min(intensityStart, intensityEnd);
                intensityStep = intensityDistance / maxCount;
                if (sceneData.IntensityDirection == DualSlider.DirectionMode.Decreasing)
                {
                    intensityStep = -intensityStep;
                }

                SendColourToAllLights(colour, 0);

                StopAllNonLightDevices();

                while (true)
                {
                    ticksSoFar++;

                    // Forward legs add the steps and return legs subtract them, giving start to
                    // end and back.
                    if (!isPastTurningPoint)
                    {
                        hue += hueStep;
                        intensity += intensityStep;
                    }
                    else
                    {
                        hue -= hueStep;
                        intensity -= intensityStep;
                    }

                    // Hue wraps around the circle, while intensity is clamped to 0..100.
                    if (hue > 360.0f)
                    {
                        hue -= 360.0f;
                    }
                    else if (hue < 0.0f)
                    {
                        hue += 360.0f;
                    }

                    if (intensity > 100.0f)
                    {
                        intensity = 100.0f;
                    }
                    else if (intensity < 0.0f)
                    {
                        intensity = 0.0f;
                    }

                    // Steps that stay within the same integer send nothing that tick.
                    if ((colour.Hue != (int)hue) || (colour.Brightness != (int)intensity))
                    {
                        colour.Hue = (int)hue;
                        colour.Brightness = (int)intensity;
                        SendColourToAllLights(colour, THREAD_TICK_PERIOD);
                    }

                    // Each leg ends by snapping exactly to the end or start value, which removes
                    // float drift, and then the direction reverses.
                    if (ticksSoFar == maxCount)
                    {                        
                        if (!isPastTurningPoint)
                        {
                            hue = hueEnd;
                            intensity = intensityEnd;
                            isPastTurningPoint = true;
                        }
                        else
                        {
                            hue = hueStart;
                            intensity = intensityStart;
                            isPastTurningPoint = false;
                        }
                        ticksSoFar = 0;
                    }

                    Thread.Sleep(THREAD_TICK_PERIOD);
                }

            }
            catch (ThreadAbortException)
            {
                // ResetAbort cancels the automatic rethrow of ThreadAbortException, so RunMethod
                // returns normally.
                Thread.ResetAbort();
            }

        }


        const int THREAD_TICK_PERIOD = 1000;
        const int PREVIEW_MAX_DURATION = 60;
        
        SceneData sceneData;
        int duration;
    }
}
