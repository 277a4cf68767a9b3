/*
 * Play command made of a required asset section and an optional effect section. When parsing, the
 * asset section must follow the control section. The effect section is fetched only if the next
 * tag is Effect; otherwise nothing more is read. For sending, a colour gets an effect section
 * holding a fade time, while an intensity gets only an asset section. Write emits control, asset,
 * then the effect if it is present.
 */
using Zentevik.velbeLio.DirectControlUI.velbeLioData;
using System;
using System.Linq;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
    class DCPlayV1Command : DCCommand
    {
        /// <summary>
        /// Fade time used by the colour-only constructor: new DCPlayV1Command(c) is the same as new
        /// DCPlayV1Command(c, 100).
        /// </summary>
        const int DEFAULT_FADE_MILLIS = 100;

        DCAssetSection assetSection;
        DCEffectSection effectSection;

        internal DCPlayV1Command(DCControlSection controlSection, DCDataReader reader) :
            base(controlSection)
        {
            DCTools.Log(DCTools.ReportType.Progress, "DCPlayV1Command constructed.");
            this.assetSection = (DCAssetSection)DCSection.FetchSection(DCSection.SectionTag.Asset, reader, false);
            if (this.assetSection != null)
            {
                // When the next tag is not Effect, nothing more is fetched, so the command ends
                // after its asset section.
                DCSection.SectionTag nextTag = DCSection.PeekTag(reader);
                if (nextTag == DCSection.SectionTag.Effect)
                {
                    this.effectSection = (DCEffectSection)DCSection.FetchSection(DCSection.SectionTag.Effect, reader, false);
                    if (this.effectSection == null)
                    {
                        DCTools.Log(DCTools.ReportType.Warning, "Invalid Effect section.");
                    }
                }
            }
            else
            {
                DCTools.Log(DCTools.ReportType.Warning, "Missing Asset section.");
            }
        }

        internal DCPlayV1Command(RGBColour color) :
            this(color, DEFAULT_FADE_MILLIS)
        {
        }

        /// <summary>
        /// Create a Play V1 command to set a device to full or zero intensity.
        /// To 'set' the device, and not a play a ambient light pattern.
        /// Therefore no callback will be sent for this command.
        /// </summary>
        internal DCPlayV1Command(int intensity, bool isForRumbler) :
            base(new DCControlSection(DCControlSection.ControlType.Play_V1))
        {
            // No effect section is set here, so Write emits only the control and asset sections. A
            // rumbler gets a rumbler value, and anything else gets a plain integer.
            this.assetSection = isForRumbler ? new DCAssetSection(new DCRumblerValueData(intensity)) : new DCAssetSection(new DCIntegerValueData(intensity));
        }


        internal DCPlayV1Command(RGBColour color, int milliseconds) :
            base(new DCControlSection(DCControlSection.ControlType.Play_V1))
        {
            this.assetSection = new DCAssetSection(new DCColorValueData(color));
            this.effectSection = new DCEffectSection(milliseconds);
        }

        /// <summary>
        /// Writing the effect only when present mirrors parsing, which treats it as optional.
        /// </summary>
        internal override void Write(DCDataWriter writer)
        {
            base.Write(writer);
            this.assetSection.Write(writer);
            if (this.effectSection != null)
            {
                this.effectSection.Write(writer);
            }
        }

        public override string ToString()
        {
            // Only the asset section is shown; the effect section is left out of the text.
            return String.Concat(base.ToString(), this.assetSection);
        }
    }
}
