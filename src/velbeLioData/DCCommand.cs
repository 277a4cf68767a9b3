/*
 * Abstract base for the binary commands that are read from a DCDataReader or written to a
 * DCDataWriter, and that are also queue messages, since it derives from MessageHandler.Message.
 * Every command starts with a control section. FetchCommand reads that section, and Create picks
 * the subclass from its type; that subclass's constructor then reads the sections that follow. The
 * typed FetchCommand repeats this until it finds a command of the wanted type. Write emits the
 * control section first, and subclasses append their own sections after it.
 */
using Zentevik.velbeLio.DirectControlUI.velbeLioData;
using System;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
    abstract class DCCommand : MessageHandler.Message
    {
        protected DCControlSection controlSection;

        /// <summary>
        /// Returns Invalid when there is no control section, so a comparison against a wanted type
        /// fails instead of throwing.
        /// </summary>
        public DCControlSection.ControlType Type
        {
            get
            {
                if (this.controlSection != null)
                {
                    return this.controlSection.Type;
                }
                return DCControlSection.ControlType.Invalid;
            }
        }

        /// <summary>
        /// The forever flag is passed unchanged to FetchSection. A null result is logged here, and
        /// the caller treats it as "not a command".
        /// </summary>
        internal static DCCommand FetchCommand(DCDataReader reader, bool forever)
        {
            // The return value of this function is allowed to be null: it just means the next section isn't a command:
            DCCommand result = null;
            DCControlSection controlSection = (DCControlSection)DCControlSection.FetchSection(DCSection.SectionTag.Control, reader, forever);

            if (controlSection != null)
            {
                result = Create(controlSection, reader);
            }
            else
            {
                DCTools.Log(DCTools.ReportType.Warning, "No Control Section found. Cannot parse command.");
            }

            return result;
        }

        /// <summary>
        /// Returns null for any type without a case here (for example GetRegistration,
        /// ResetToDefaults or Invalid). It also returns null when a subclass constructor throws:
        /// the exception is logged and swallowed. In both cases the control section has already
        /// been read from the reader.
        /// </summary>
        protected static DCCommand Create(DCControlSection controlSection, DCDataReader reader)
        {
            DCCommand result = null;
            try
            {
                switch (controlSection.Type)
                {
                    case (DCControlSection.ControlType.Stop):
                        result = new DCStopCommand(controlSection, reader);
                        break;
                    case (DCControlSection.ControlType.Play_V1):
                        result = new DCPlayV1Command(controlSection, reader);
                        break;
                    case (DCControlSection.ControlType.Set):
                    // Get and Set share one class; they are told apart only by the Type of their
                    // control section.
                    case (DCControlSection.ControlType.Get):
                        result = new DCGetSetCommand(controlSection, reader);
                        break;
                }
            }
            catch (Exception e)
            {
                DCTools.Log(DCTools.ReportType.Warning, "Error creating Command: {0}.", e.Message);
            }

            return result;
        }

        /// <summary>
        /// Keeps fetching while the reader has data. With forever false, a command of another type
        /// ends the search with null. For example, looking for Get in a stream holding Set then Get
        /// returns null after the Set. With forever true, that Set is logged and skipped, and the
        /// Get is returned. A null fetch is logged and the loop goes on either way.
        /// </summary>
        internal static DCCommand FetchCommand(DCControlSection.ControlType type, DCDataReader reader, bool forever)
        {
            DCCommand result = null;

            while (result == null && reader.HasData())
            {
                DCCommand tempCommand = DCCommand.FetchCommand(reader, forever);
                if (tempCommand != null)
                {
                    if (tempCommand.Type == type)
                    {
                        result = tempCommand;
                    }
                    else
                    {
                        if (forever)
                        {
                            DCTools.Log(DCTools.ReportType.Warning, "Ignored unexpected '{0}' Command while looking for '{1}' Command.", tempCommand.Type, type);
                        }
                        else
                        {
                            // The mismatched command has already been consumed from the reader,
                            // and it is dropped here.
                            break;
                        }
                    }
                }
                else
                {
                    DCTools.Log(DCTools.ReportType.Warning, "Out-of-section data ignored.");
                }
            }
            return result;
        }

        /// <summary>
        /// Subclasses pass either a section parsed from a reader or a freshly built one for
        /// sending.
        /// </summary>
        protected DCCommand(DCControlSection controlSection)
        {
            this.controlSection = controlSection;
        }

        /// <summary>
        /// The control section must come first so that a receiver's FetchCommand finds it before
        /// anything else; overrides call this before writing their own sections.
        /// </summary>
        internal virtual void Write(DCDataWriter writer)
        {
            this.controlSection.Write(writer);
        }

        /// <summary>
        /// Subclasses append their section's text to this; the result appears in log lines.
        /// </summary>
        public override string ToString()
        {
            return this.GetType().Name;
        }
    }
}
