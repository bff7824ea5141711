/*
 * Holds a static message-dispatch delegate that SetModalBypass overwrites, plus minimal component
 * types: TComboBox starts at ItemIndex 0 and TDateTimePicker starts at the current local time
 * passed through ToKind with DateTimeKind.Unspecified.
 */
using System;

namespace AlvaNix.Common
{
  public static class BcWinGuiUtils
  {
    public delegate void TBrMessageEvent(string strMessage);
    public static TBrMessageEvent uv_dispatchMessages;
    public static void SetModalBypass(TBrMessageEvent ev)
    {
      // Replaces any earlier handler rather than adding to it, and passing null clears it.
      uv_dispatchMessages = ev;
    }
  }

  public class TComboBox : TComponent
  {
    public Int32 ItemIndex { get; set; }

    public TComboBox(TComponent owner)
      : base(owner)
    {
      ItemIndex = 0;
    }
  }

  public class TDateTimePicker : TComponent
  {
    public DateTime DateTime { get; set; }

    public TDateTimePicker(TComponent owner)
      : base(owner)
    {
      DateTime = DateTime.Now.ToKind(DateTimeKind.Unspecified);
    }
  }

  public abstract class TComponent
  {
    protected TComponent(TComponent owner) { }
  }
}
