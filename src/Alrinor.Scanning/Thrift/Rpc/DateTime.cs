// Generated Thrift code of the remote API that the first commit lacks, written in the pattern
// of the generated files beside it.
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Protocol;

namespace Thrift.Rpc
{
  /// <summary>
  /// Six optional fields: IDs 1 to 5 are 32-bit integers for year, month, day, hour and minutes,
  /// and ID 6 is a double for seconds, so fractional seconds can be carried. No range is checked
  /// anywhere, so a value such as Month = 13 or Seconds = -1 passes through Read and Write
  /// unchanged.
  /// </summary>
  [Serializable]
  public class DateTime : TBase, TAbstractBase {
    private int _year;
    private int _month;
    private int _day;
    private int _hour;
    private int _minutes;
    /// <summary>
    /// Seconds is the only field that is not an integer, so it is the only one read with ReadDouble
    /// and written with WriteDouble.
    /// </summary>
    private double _seconds;

    public int Year {
      get {
        return _year;
      }
      set {
        __isset.year = true;
        this._year = value;
      }
    }

    public int Month {
      get {
        return _month;
      }
      set {
        __isset.month = true;
        this._month = value;
      }
    }

    public int Day {
      get {
        return _day;
      }
      set {
        __isset.day = true;
        this._day = value;
      }
    }

    public int Hour {
      get {
        return _hour;
      }
      set {
        __isset.hour = true;
        this._hour = value;
      }
    }

    public int Minutes {
      get {
        return _minutes;
      }
      set {
        __isset.minutes = true;
        this._minutes = value;
      }
    }

    public double Seconds {
      get {
        return _seconds;
      }
      set {
        __isset.seconds = true;
        this._seconds = value;
      }
    }

    /// <summary>
    /// Each setter raises its flag and nothing here lowers one; Write and ToString rely only on
    /// these flags because every field is a value type.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool year;
      public bool month;
      public bool day;
      public bool hour;
      public bool minutes;
      public bool seconds;
    }

    /// <summary>
    /// A new instance has every flag false. Writing it untouched gives a struct holding only the
    /// Stop marker, and reading that back leaves every property 0 with its flag still false.
    /// </summary>
    public DateTime() {
    }

    /// <summary>
    /// Reads field headers until Stop and fills properties through their setters, so each flag is
    /// set only for fields actually received with the expected wire type.
    /// </summary>
    public void Read(Thrift.Protocol.TProtocol iprot) {
      // Raised here and lowered in finally, so the protocol's nesting count stays balanced when a
      // read throws.
      iprot.IncrementRecursionDepth();
      try {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true) {
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) {
            break;
          }
          switch (field.ID) {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Year = iprot.ReadI32();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Month = iprot.ReadI32();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Day = iprot.ReadI32();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Hour = iprot.ReadI32();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Minutes = iprot.ReadI32();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              // Seconds is taken only when the wire type is Double. A seconds value sent as I32,
              // for example, is skipped and leaves Seconds unset rather than being converted.
              if (field.Type == Thrift.Protocol.TType.Double) {
                Seconds = iprot.ReadDouble();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Unknown field IDs are skipped whole, so extra fields from a sender do not stop the
            // read.
            default:
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      } finally {
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Writes the present fields in ID order, 1 to 6. None of them needs a null check because all
    /// are value types.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("DateTime");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // A field assigned 0 is still written; only a field that was never assigned is left out.
        if (__isset.year) {
          field.Name = "year";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Year);
          oprot.WriteFieldEnd();
        }
        if (__isset.month) {
          field.Name = "month";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Month);
          oprot.WriteFieldEnd();
        }
        if (__isset.day) {
          field.Name = "day";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Day);
          oprot.WriteFieldEnd();
        }
        if (__isset.hour) {
          field.Name = "hour";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Hour);
          oprot.WriteFieldEnd();
        }
        if (__isset.minutes) {
          field.Name = "minutes";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Minutes);
          oprot.WriteFieldEnd();
        }
        if (__isset.seconds) {
          field.Name = "seconds";
          field.Type = Thrift.Protocol.TType.Double;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteDouble(Seconds);
          oprot.WriteFieldEnd();
        }
        // The Stop marker ends the struct for the reader's loop and must come before
        // WriteStructEnd.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      } finally {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Lists only the fields whose flags are set, in ID order. With only Hour = 7 and Minutes = 5
    /// set, the result is "DateTime(Hour: 7, Minutes: 5)".
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("DateTime(");
      bool __first = true;
      if (__isset.year) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Year: ");
        __sb.Append(Year);
      }
      if (__isset.month) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Month: ");
        __sb.Append(Month);
      }
      if (__isset.day) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Day: ");
        __sb.Append(Day);
      }
      if (__isset.hour) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Hour: ");
        __sb.Append(Hour);
      }
      if (__isset.minutes) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Minutes: ");
        __sb.Append(Minutes);
      }
      if (__isset.seconds) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Seconds: ");
        __sb.Append(Seconds);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
