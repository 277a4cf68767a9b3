/*
 * Commands that consist of a control section and nothing else: Stop, GetRegistration and
 * ResetToDefaults. They inherit Write, which emits only that section. Only Stop has a reader
 * constructor, because Create builds only Stop among these three.
 */
using Zentevik.velbeLio.DirectControlUI.velbeLioData;
using System;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
    class DCStopCommand : DCCommand
    {
        /// <summary>
        /// The reader is not used: nothing after the control section is read for Stop.
        /// </summary>
        internal DCStopCommand(DCControlSection controlSection, DCDataReader reader) :
            base(controlSection)
        {
            DCTools.Log(DCTools.ReportType.Progress, "DCStopCommand constructed.");
        }

        internal DCStopCommand() :
            base(new DCControlSection(DCControlSection.ControlType.Stop))
        {
        }
    }

    class DCGetRegistrationCommand : DCCommand
    {
        internal DCGetRegistrationCommand() :
            base(new DCControlSection(DCControlSection.ControlType.GetRegistration))
        {
        }
    }

    class DCResetToDefaultsCommand : DCCommand
    {
        internal DCResetToDefaultsCommand() :
            base(new DCControlSection(DCControlSection.ControlType.ResetToDefaults))
        {
        }
    }
}
