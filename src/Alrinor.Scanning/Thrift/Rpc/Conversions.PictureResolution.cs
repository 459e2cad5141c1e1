/*
 * Translates picture resolution between the RPC enum and the scanner API enum in both directions,
 * matching each of the three members Res640, Res960 and Res1920 by name. The two switches mirror
 * each other, so a value converted there and back comes out unchanged. A member added to one enum
 * needs a case in both methods.
 */
using System;
using System.Runtime.CompilerServices;

namespace Thrift.Rpc
{
    public static partial class Conversions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Alrinor.Scanning.ScannerAPI.Data.PictureResolution Convert(
            Thrift.Rpc.PictureResolution pictureResolution)
        {
            switch (pictureResolution)
            {
                case Thrift.Rpc.PictureResolution.Res960:
                    return Alrinor.Scanning.ScannerAPI.Data.PictureResolution.Res960;
                case Thrift.Rpc.PictureResolution.Res640:
                    return Alrinor.Scanning.ScannerAPI.Data.PictureResolution.Res640;
                case Thrift.Rpc.PictureResolution.Res1920:
                    return Alrinor.Scanning.ScannerAPI.Data.PictureResolution.Res1920;
            }

            // Any RPC value without a case above raises ArgumentException, so there is no silent
            // fallback resolution.
            throw new ArgumentException("PictureResolution: enum value not defined");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Thrift.Rpc.PictureResolution Convert(
            Alrinor.Scanning.ScannerAPI.Data.PictureResolution pictureResolution)
        {
            switch (pictureResolution)
            {
                case Alrinor.Scanning.ScannerAPI.Data.PictureResolution.Res960:
                    return Thrift.Rpc.PictureResolution.Res960;
                case Alrinor.Scanning.ScannerAPI.Data.PictureResolution.Res640:
                    return Thrift.Rpc.PictureResolution.Res640;
                case Alrinor.Scanning.ScannerAPI.Data.PictureResolution.Res1920:
                    return Thrift.Rpc.PictureResolution.Res1920;
            }

            // The same rule holds in this direction: an unlisted scanner API value throws.
            throw new ArgumentException("PictureResolution: enum value not defined");
        }
    }
}
