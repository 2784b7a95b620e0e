/*
 * Wraps a raw window handle, given as IntPtr or int, in an IWin32Window for WinForms calls that
 * expect one.
 */
using System;
using System.Windows.Forms;

namespace Norlarel.Windows
{
  public sealed class NativeWindowWrapper : IWin32Window
  {
    public NativeWindowWrapper(IntPtr handle)
    {
      this.Handle = handle;
    }

    public NativeWindowWrapper(int handle)
    {
      this.Handle = new IntPtr(handle);
    }

    public IntPtr Handle { get; private set; }
  }
}
