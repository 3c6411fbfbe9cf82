/*
 * Declares the slide, background and configuration-panel contracts, plus a COM interop interface
 * for a Windows Media Player effect and its marshalled structs. A slide may own a background, and
 * both get transition-in and transition-out notices. Parent and child items build slides through
 * ICanAddChildren and IHasSlide.
 */
using System;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using System.Runtime.InteropServices;

namespace EvraLix.FlipShow
{
    public interface IBackground : ICloneable
    {
        void Update();
        void Render( FSEffect vEffect );
        void OnTransitionIn();
        void OnTransitionOut();
        /// <summary>
        /// Kept as a settable count on each background, separate from the slide's own state.
        /// </summary>
        int InCount{ get;set; }
    }

    public interface IConfigurationPanel
    {
        void Reset();
        void UpdateSettings();
        void WriteSettings( System.Xml.XmlWriter vWriter );
        void ReadSettings( System.Xml.XmlElement vRoot );        
    }

    public interface ISlide : IDisposable
    {
        void Update();
        void Render();
        void OnTransitionIn();
        void OnTransitionOut();
        bool InUse{ get;}
        IBackground Background{ get;}
    }

    public interface IDynamicSlide : ISlide
    {
        bool IsFinished{ get;}
    }


    /// <summary>
    /// Because the interface derives from IUnknown, COM calls its methods by vtable slot, so
    /// declaration order must not change.
    /// </summary>
    [ComImport(),
    Guid("D3984C13-C3CB-48e2-8BE5-5168340B4F35"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IWMPEffects
    {
        /// <summary>
        /// LPStruct passes each struct by pointer, so native code sees the exact layouts declared
        /// below.
        /// </summary>
        void Render( [In] [MarshalAs(UnmanagedType.LPStruct)] TimedLevel pLevels, [In]  IntPtr hdc,  [In] [MarshalAs(UnmanagedType.LPStruct)] Rect prc);
        void MediaInfo( [In] int lChannelCount, [In] int lSampleRate, [In] [MarshalAs(UnmanagedType.BStr)] string bstrTitle );
        void GetCapabilities( out uint pdwCapabilities );
        void GetTitle([MarshalAs(UnmanagedType.BStr)]out string bstrTitle );
        void GetPresetTitle([In] int nPreset, [MarshalAs(UnmanagedType.BStr)]out string bstrPresetTitle );
        void GetPresetCount(out int pnPresetCount );
        void SetCurrentPreset([In] int nPreset );
        void GetCurrentPreset(out int pnPreset );
        void DisplayPropertyPage( [In] IntPtr hwndOwner );
        void GoFullscreen([In] bool fFullScreen );
        void RenderFullScreen( [In] [MarshalAs(UnmanagedType.LPStruct)] TimedLevel pLevels );
    }

    /// <summary>
    /// Windows Media Player's levels: each array starts a 1024-byte block.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct TimedLevel
    {
        /// <summary>
        /// Only the first byte of each block has a name; the rest of the block is reached by offset
        /// from this field.
        /// </summary>
        [FieldOffset(0)] public byte frequency0;
        [FieldOffset(1024)] public byte frequency1;
        [FieldOffset(2048)] public byte waveform0;
        [FieldOffset(3072)] public byte waveform1;
        [FieldOffset(4096)] public int state;
        /// <summary>
        /// The timestamp starts at 4104, not 4100, which leaves four bytes after state so the long
        /// lands on an 8-byte boundary.
        /// </summary>
        [FieldOffset(4104)] public long timestamp;
    }

    /// <summary>
    /// Four ints in left, top, right, bottom order, laid out with no gaps.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Rect
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    public interface ICanAddChildren
    {
        IHasSlide AddChild( int vIndex, IHasSlide vItem );
        void RemoveChild( IHasSlide vChild );
    }


    public interface IHasSlide
    {
        void CreateSlide();
        ISlide Slide
        {
            get;
        }


    }
}
