/*
 * Set or Get command that carries one attribute section after its control section. One constructor
 * builds an outgoing Set from a DeviceData and the attribute that changed, choosing the value type
 * that suits that attribute. The other constructor parses an incoming command by reading the
 * attribute section that follows the control section. Write appends the attribute section after
 * the control section.
 */
using Zentevik.velbeLio.DirectControlUI.velbeLioData;
using System;
using System.Linq;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
    class DCGetSetCommand : DCCommand
    {
        /// <summary>
        /// Stays null when the attribute has no supported value, or when reading the section
        /// failed.
        /// </summary>
        DCAttributeSection attributeSection;
        DCAttributeSection.AttributeType attributeType;

        internal DCAttributeSection.AttributeType AttributeType
        {
            get
            {
                return this.attributeType;
            }
        }

        /// <summary>
        /// Always builds a Set control section. attributeType is recorded even when no attribute
        /// section can be made.
        /// </summary>
        internal DCGetSetCommand(DeviceData device, DCAttributeSection.AttributeType changedAttribute) :
           base(new DCControlSection(DCControlSection.ControlType.Set))
        {
            // The reader constructor takes attributeType from the section it reads.
            this.attributeType = changedAttribute;

            DCValueData attributeValueData = null;

            // Position carries location and height. Enabled and Suspended carry a flag, and both
            // scaling factors carry an integer.
            switch (changedAttribute)
            {
                case DCAttributeSection.AttributeType.Position:
                    attributeValueData = new DCPositionValueData(device.Location, device.Height);
                    break;
                case DCAttributeSection.AttributeType.Enabled:
                    attributeValueData = new DCFlagValueData(device.Enabled); 
                    break;
                case DCAttributeSection.AttributeType.Suspended:
                    attributeValueData = new DCFlagValueData(device.Suspended);
                    break;
                case DCAttributeSection.AttributeType.ScalingFactor:
                    attributeValueData = new DCIntegerValueData(device.ScalingFactor);
                    break;
                case DCAttributeSection.AttributeType.NonPersistentScalingFactor:
                    // For a device that is not a LightDeviceData the value stays null, so the
                    // check below logs an error and no section is created.
                    if (device is LightDeviceData)
                    {
                        attributeValueData = new DCIntegerValueData(((LightDeviceData)device).NonPersistentScalingFactor);
                    }
                    else
                    {
                        DCTools.Log(DCTools.ReportType.Error, "NonPersistentScalingFactor attribute only applies to lights, not to {0}.", device);
                    }
                    break;
                default:
                    DCTools.Log(DCTools.ReportType.Warning, "Invalid type: {0}.", changedAttribute);
                    break;
            }

            // Every case that left the value null ends in the else branch, with attributeSection
            // left null.
            if (attributeValueData != null)
            {
                this.attributeSection = new DCAttributeSection(changedAttribute, attributeValueData);
            }
            else
            {
                DCTools.Log(DCTools.ReportType.Error, "Get Command not supported.");
            }
        }

        internal DCGetSetCommand(DCControlSection controlSection, DCDataReader reader) :
            base(controlSection)
        {
            // If no attribute section is read, attributeType becomes Invalid, so callers using
            // AttributeType can see that parsing failed.
            this.attributeSection = (DCAttributeSection)DCAttributeSection.FetchSection(DCSection.SectionTag.Attribute, reader, false);
            this.attributeType = this.attributeSection != null ? this.attributeSection.Type : DCAttributeSection.AttributeType.Invalid;
        }

        internal override void Write(DCDataWriter writer)
        {
            base.Write(writer);
            // Written after the control section from base.Write, which is the same order the
            // reader constructor expects.
            this.attributeSection.Write(writer);
        }

        public override string ToString()
        {
            // String.Concat treats a null section as an empty string, so a command without a
            // section prints only its class name.
            return String.Concat(base.ToString(), this.attributeSection);
        }
    }
}
