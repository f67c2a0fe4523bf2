/*
 * Protobuf message for a cost: an int32 id in field 1 and a repeated list of ObjectKeyCount
 * entries in field 2. Parser and the copy constructor create instances, WriteTo and CalculateSize
 * encode them, and the two MergeFrom overloads fold in another message or encoded bytes. Fields
 * the parser does not know are kept in _unknownFields and written back out, so round trips keep
 * them.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
public sealed class CostConfig : pb::IMessage<CostConfig> {
  public const int EmptyCostId = 1;

  private static readonly pb::MessageParser<CostConfig> _parser = new pb::MessageParser<CostConfig>(() => new CostConfig());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<CostConfig> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    get { return global::CostConfigReflection.Descriptor.MessageTypes[0]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public CostConfig() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public CostConfig(CostConfig other) : this() {
    id_ = other.id_;
    // The list is cloned, so adding or removing entries in the copy does not affect the source
    // list.
    list_ = other.list_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public CostConfig Clone() {
    return new CostConfig(this);
  }

  /// <summary>Field number for the "id" field.</summary>
  public const int IdFieldNumber = 1;
  private int id_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int Id {
    get { return id_; }
    set {
      id_ = value;
    }
  }

  /// <summary>Field number for the "list" field.</summary>
  public const int ListFieldNumber = 2;
  /// <summary>
  /// Tag 18 is field 2 with wire type 2, length-delimited: (2 &lt;&lt; 3) | 2.
  /// </summary>
  private static readonly pb::FieldCodec<global::ObjectKeyCount> _repeated_list_codec
      = pb::FieldCodec.ForMessage(18, global::ObjectKeyCount.Parser);
  private readonly pbc::RepeatedField<global::ObjectKeyCount> list_ = new pbc::RepeatedField<global::ObjectKeyCount>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public pbc::RepeatedField<global::ObjectKeyCount> List {
    get { return list_; }
  }
  /// <summary>
  /// Returns the first entry of List; the list must not be empty.
  /// </summary>
  public ObjectKeyCount FirstCost {
    get { return this.List[0]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as CostConfig);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(CostConfig other) {
    // Equals compares Id, the list entry by entry, and the unknown fields.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Id != other.Id) return false;
    if(!list_.Equals(other.list_)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
    // Id joins the hash only when non-zero, matching WriteTo, which skips the default 0.
    if (Id != 0) hash ^= Id.GetHashCode();
    hash ^= list_.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    // Tag 8 is field 1 as a varint, (1 << 3) | 0; an id of 0 is left out, so it reads back as 0.
    if (Id != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(Id);
    }
    list_.WriteTo(output, _repeated_list_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (Id != 0) {
      // One byte of tag plus the varint length of Id; for example, an id of 5 gives 1 + 1.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
    }
    size += list_.CalculateSize(_repeated_list_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(CostConfig other) {
    if (other == null) {
      return;
    }
    // A zero id in other leaves this Id unchanged, while list entries are appended rather than
    // replaced.
    if (other.Id != 0) {
      Id = other.Id;
    }
    list_.Add(other.list_);
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          Id = input.ReadInt32();
          break;
        }
        case 18: {
          // Appends the entries read to list_; repeated occurrences of tag 18 keep adding to it.
          list_.AddEntriesFrom(input, _repeated_list_codec);
          break;
        }
      }
    }
  }
}

#endregion
