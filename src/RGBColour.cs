#region Usings

using System;

#endregion

// C# conventions: Events have names that end in Ed. Event Handlers have names that end in Handler.

namespace Zentevik.velbeLio.DirectControlUI
{
  #region public RGBColour structure

  /// <summary>
  /// The RGBColor structure holds values for the three RGB colours. 
  /// This structure is used when pushing a new colour onto an velbeLio device.
  /// </summary>
  public struct RGBColour
  {
    #region private members

    /// <summary>
    /// A default value is 0, 0, 0, which is already within range.
    /// </summary>
    private int red;
    private int green;
    private int blue;

    #endregion

    #region public members

    /// <summary>
    /// Sets or gets red value, effectively clamping it's value to between 0 and 100.
    /// </summary>
    public int Red
    {
      set
      {
        this.red = Math.Max(0, Math.Min(100, value));
      }

      get
      {
        return red;
      }
    }

    /// <summary>
    /// Sets or gets green value, effectively clamping it's value to between 0 and 100.
    /// </summary>
    public int Green
    {
      set
      {
        this.green = Math.Max(0, Math.Min(100, value));
      }

      get
      {
        return green;
      }
    }

    /// <summary>
    /// Sets or gets blue value, effectively clamping it's value to between 0 and 100.
    /// </summary>
    public int Blue
    {
      set
      {
        this.blue = Math.Max(0, Math.Min(100, value));
      }

      get
      {
        return blue;
      }
    }

    #endregion

    #region constructors

    /// <summary>
    /// Defines a colour with given RGB it with given values. Also serves as a constructor.
    /// </summary>
    /// <param name="R">Red value, clamped to between 0 and 100</param>
    /// <param name="G">Green value, clamped to between 0 and 100</param>
    /// <param name="B">Blue value, clamped to between 0 and 100</param>
    public RGBColour(int R, int G, int B)
    {
      // Fields are assigned directly because a struct constructor must assign every field before
      // it may call a property setter on this. The clamping matches the setters: 150 becomes 100,
      // -5 becomes 0.
      this.red = Math.Max(0, Math.Min(100, R));
      this.green = Math.Max(0, Math.Min(100, G));
      this.blue = Math.Max(0, Math.Min(100, B));
    }

    #endregion

    #region public override ToString

    /// <summary> Overriden ToString method for debug. </summary>
    public override string ToString()
    {
      // Example output: "RGBColour[100, 0, 50]".
      return "RGBColour["+ Red.ToString() +", "+ Green.ToString() + ", " + Blue.ToString() + "]";
    }

    #endregion
  }

  #endregion
}
