// A stand-in for After Effects: the stream, keyframe, marker and text document calls of the plain
// host in Host.cs. A stream keeps its own value and its keyframes; it does no interpolation.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using Adobe.AfterFX;
using static Adobe.AfterFX.AEGP_LayerStream;

namespace AfterEffectsHost
{
    public partial class Host
    {
        class Stream
        {
            public string Name;
            public AEGP_StreamType Type = AEGP_StreamType.AEGP_StreamType_OneD;
            public AEGP_StreamVal2 Value;
            public List<Key> Keys = new List<Key>();
        }

        class Key
        {
            public A_Time Time;
            public AEGP_StreamVal2 Value;
            public AEGP_KeyframeFlags Flags;
            public AEGP_KeyframeInterpolationType In = AEGP_KeyframeInterpolationType.AEGP_KeyInterp_LINEAR;
            public AEGP_KeyframeInterpolationType Out = AEGP_KeyframeInterpolationType.AEGP_KeyInterp_LINEAR;
        }

        class Effect { public List<Stream> Params; }
        class Batch { public Stream Stream; public List<Key> Keys = new List<Key>(); }
        class Marker { public Dictionary<AEGP_MarkerStringType, string> Strings = new Dictionary<AEGP_MarkerStringType, string>(); public A_Time Duration; }
        class TextDocument { public string Text = ""; }

        static double Seconds(A_Time time) => time.scale == 0 ? 0 : (double)time.value / time.scale;

        /// <summary>Suite 3 reads and writes a keyframe's value as the same 32 bytes in the older union.</summary>
        static AEGP_StreamVal Old(AEGP_StreamVal2 value) => Unsafe.As<AEGP_StreamVal2, AEGP_StreamVal>(ref value);
        static AEGP_StreamVal2 New(AEGP_StreamVal value) => Unsafe.As<AEGP_StreamVal, AEGP_StreamVal2>(ref value);

        // Streams

        static bool IsLegal(Layer layer, AEGP_LayerStream which)
        {
            if (which >= AEGP_LayerStream_ANCHORPOINT && which <= AEGP_LayerStream_OPACITY || which >= AEGP_LayerStream_ROTATE_X && which <= AEGP_LayerStream_ORIENTATION)
                return true;
            if (which >= AEGP_LayerStream_ZOOM && which <= AEGP_LayerStream_BLUR_LEVEL)
                return layer.Type == AEGP_ObjectType.AEGP_ObjectType_CAMERA;
            if (which >= AEGP_LayerStream_INTENSITY && which <= AEGP_LayerStream_SHADOW_DIFFUSION)
                return layer.Type == AEGP_ObjectType.AEGP_ObjectType_LIGHT;
            if (which == AEGP_LayerStream_SOURCE_TEXT)
                return layer.Type == AEGP_ObjectType.AEGP_ObjectType_TEXT;
            return which > AEGP_LayerStream_NONE && which < AEGP_LayerStream_END && layer.Type == AEGP_ObjectType.AEGP_ObjectType_AV;
        }

        /// <summary>The layer's stream, made on first use; null for one the layer doesn't have.</summary>
        Stream StreamOf(Layer layer, AEGP_LayerStream which)
        {
            if (layer == null || !IsLegal(layer, which)) return null;
            if (layer.Streams.TryGetValue(which, out Stream stream)) return stream;
            string member = Enum.GetName(typeof(AEGP_LayerStream), which).Substring("AEGP_LayerStream_".Length);
            // Names are built from the member's name, so ANCHORPOINT becomes "Anchorpoint", where
            // After Effects shows "Anchor Point".
            stream = layer.Streams[which] = new Stream { Name = CultureInfo.InvariantCulture.TextInfo.ToTitleCase(member.ToLowerInvariant().Replace('_', ' ')) };
            if (which == AEGP_LayerStream_ANCHORPOINT || which == AEGP_LayerStream_POSITION) stream.Type = AEGP_StreamType.AEGP_StreamType_ThreeD_SPATIAL;
            if (which == AEGP_LayerStream_SCALE || which == AEGP_LayerStream_ORIENTATION) stream.Type = AEGP_StreamType.AEGP_StreamType_ThreeD;
            if (which == AEGP_LayerStream_COLOR) stream.Type = AEGP_StreamType.AEGP_StreamType_COLOR;
            if (which == AEGP_LayerStream_MARKER) stream.Type = AEGP_StreamType.AEGP_StreamType_MARKER;
            if (which == AEGP_LayerStream_SOURCE_TEXT)
            {
                stream.Type = AEGP_StreamType.AEGP_StreamType_TEXT_DOCUMENT;
                stream.Value.text_documentH = NewHandle(new TextDocument());
            }
            return stream;
        }

        /// <summary>With no keyframes the stream's own value, else the last keyframe's at or before the time (before the first: the first's).</summary>
        static AEGP_StreamVal2 ValueAt(Stream stream, A_Time time)
        {
            if (stream.Keys.Count == 0) return stream.Value;
            // After Effects interpolates between keyframes, but this stub holds the earlier key:
            // with keys at 0 s and 2 s, a read at 1 s gives the first key's value.
            Key key = stream.Keys.LastOrDefault(k => Seconds(k.Time) <= Seconds(time)) ?? stream.Keys[0];
            return key.Value;
        }

        int IsStreamLegal(IntPtr layerH, AEGP_LayerStream which, out bool legal) => Read(layerH, (Layer l) => IsLegal(l, which), out legal);
        /// <summary>
        /// Always true in this stub, while After Effects answers false for streams that cannot be
        /// keyframed.
        /// </summary>
        int CanVaryOverTime(IntPtr streamH, out bool canVary) => Read(streamH, (Stream s) => true, out canVary);

        int GetNewLayerStream(int pluginID, IntPtr layerH, AEGP_LayerStream which, out IntPtr streamH)
            => Read(StreamOf(Get<Layer>(layerH), which), NewHandle, out streamH);

        int GetEffectNumParamStreams(IntPtr effectH, out int count) => Read(effectH, (Effect e) => e.Params.Count, out count);

        int GetNewEffectStreamByIndex(int pluginID, IntPtr effectH, int index, out IntPtr streamH)
            => Read(At(Get<Effect>(effectH)?.Params, index), NewHandle, out streamH);

        int DisposeStream(IntPtr streamH) => Edit(streamH, (Stream s) => handles.Remove(streamH));
        /// <summary>
        /// forceEnglish is ignored in this stub; without it After Effects gives the name in the
        /// interface's language.
        /// </summary>
        int GetStreamName(int pluginID, IntPtr streamH, bool forceEnglish, out IntPtr nameH) => Read(streamH, (Stream s) => NewText(s.Name), out nameH);
        int GetStreamType(IntPtr streamH, out AEGP_StreamType type) => Read(streamH, (Stream s) => s.Type, out type);

        /// <summary>
        /// mode and preExpression are ignored in this stub; After Effects converts the time between
        /// layer and composition time by mode and, with preExpression false, returns the value
        /// after any expression.
        /// </summary>
        int GetNewStreamValue(int pluginID, IntPtr streamH, AEGP_LTimeMode mode, ref A_Time time, bool preExpression, out AEGP_StreamValue2 value)
        {
            A_Time at = time;
            return Read(streamH, (Stream s) => new AEGP_StreamValue2 { streamH = streamH, val = ValueAt(s, at) }, out value);
        }

        /// <summary>
        /// Frees nothing in this stub, while in After Effects it releases what a value from
        /// GetNewStreamValue or GetNewKeyframeValue holds.
        /// </summary>
        int DisposeStreamValue(ref AEGP_StreamValue2 value) => NONE;

        int SetStreamValue(int pluginID, IntPtr streamH, ref AEGP_StreamValue2 value)
        {
            AEGP_StreamVal2 val = value.val;
            return Edit(streamH, (Stream s) => s.Value = val);
        }

        int GetLayerStreamValue(IntPtr layerH, AEGP_LayerStream which, AEGP_LTimeMode mode, ref A_Time time, bool preExpression, out AEGP_StreamVal2 value, ref AEGP_StreamType type)
        {
            Stream stream = StreamOf(Get<Layer>(layerH), which);
            value = stream == null ? default : ValueAt(stream, time);
            if (stream == null) return PARAMETER;
            type = stream.Type;
            return NONE;
        }

        // Keyframes

        Key KeyOf(IntPtr streamH, int index) => At(Get<Stream>(streamH)?.Keys, index);

        /// <summary>Puts a keyframe in time order; one already at that time is kept and its index given.</summary>
        static int Insert(Stream stream, A_Time time, AEGP_StreamVal2 value)
        {
            int index = stream.Keys.FindIndex(k => Seconds(k.Time) >= Seconds(time));
            if (index >= 0 && Seconds(stream.Keys[index].Time) == Seconds(time)) return index;
            if (index < 0) index = stream.Keys.Count;
            stream.Keys.Insert(index, new Key { Time = time, Value = value });
            return index;
        }

        int GetStreamNumKFs(IntPtr streamH, out int count) => Read(streamH, (Stream s) => s.Keys.Count, out count);

        /// <summary>
        /// The stored time is returned unchanged in this stub; After Effects converts it to layer
        /// or composition time by mode.
        /// </summary>
        int GetKeyframeTime(IntPtr streamH, int index, AEGP_LTimeMode mode, out A_Time time) => Read(KeyOf(streamH, index), k => k.Time, out time);

        int InsertKeyframe(IntPtr streamH, AEGP_LTimeMode mode, ref A_Time time, out int index)
        {
            A_Time at = time;
            return Read(streamH, (Stream s) => Insert(s, at, ValueAt(s, at)), out index);
        }

        int DeleteKeyframe(IntPtr streamH, int index) => Edit(KeyOf(streamH, index), k => Get<Stream>(streamH).Keys.Remove(k));

        int GetNewKeyframeValue(int pluginID, IntPtr streamH, int index, out AEGP_StreamValue2 value)
            => Read(KeyOf(streamH, index), k => new AEGP_StreamValue2 { streamH = streamH, val = k.Value }, out value);

        int SetKeyframeValue(IntPtr streamH, int index, ref AEGP_StreamValue2 value)
        {
            AEGP_StreamVal2 val = value.val;
            return Edit(KeyOf(streamH, index), k => k.Value = val);
        }

        int GetNewKeyframeValue3(int pluginID, IntPtr streamH, int index, out AEGP_StreamValue value)
            => Read(KeyOf(streamH, index), k => new AEGP_StreamValue { streamH = streamH, val = Old(k.Value) }, out value);

        int SetKeyframeValue3(IntPtr streamH, int index, ref AEGP_StreamValue value)
        {
            AEGP_StreamVal2 val = New(value.val);
            return Edit(KeyOf(streamH, index), k => k.Value = val);
        }

        int GetKeyframeFlags(IntPtr streamH, int index, out AEGP_KeyframeFlags flags) => Read(KeyOf(streamH, index), k => k.Flags, out flags);

        int SetKeyframeFlag(IntPtr streamH, int index, AEGP_KeyframeFlags flag, bool value)
            => Edit(KeyOf(streamH, index), k => k.Flags = value ? k.Flags | flag : k.Flags & ~flag);

        int GetKeyframeInterpolation(IntPtr streamH, int index, out AEGP_KeyframeInterpolationType inInterp, out AEGP_KeyframeInterpolationType outInterp)
        {
            Key key = KeyOf(streamH, index);
            outInterp = key == null ? 0 : key.Out;
            return Read(key, k => k.In, out inInterp);
        }

        int SetKeyframeInterpolation(IntPtr streamH, int index, AEGP_KeyframeInterpolationType inInterp, AEGP_KeyframeInterpolationType outInterp)
            => Edit(KeyOf(streamH, index), k => { k.In = inInterp; k.Out = outInterp; });

        int StartAddKeyframes(IntPtr streamH, out IntPtr batchH) => Read(streamH, (Stream s) => NewHandle(new Batch { Stream = s }), out batchH);

        int AddKeyframes(IntPtr batchH, AEGP_LTimeMode mode, ref A_Time time, out int index)
        {
            A_Time at = time;
            return Read(batchH, (Batch b) => { b.Keys.Add(new Key { Time = at, Value = ValueAt(b.Stream, at) }); return b.Keys.Count - 1; }, out index);
        }

        Key BatchKey(IntPtr batchH, int index) => At(Get<Batch>(batchH)?.Keys, index);

        int SetAddKeyframe(IntPtr batchH, int index, ref AEGP_StreamValue2 value)
        {
            AEGP_StreamVal2 val = value.val;
            return Edit(BatchKey(batchH, index), k => k.Value = val);
        }

        int SetAddKeyframe3(IntPtr batchH, int index, ref AEGP_StreamValue value)
        {
            AEGP_StreamVal2 val = New(value.val);
            return Edit(BatchKey(batchH, index), k => k.Value = val);
        }

        /// <summary>Puts the batch's keyframes into the stream when addB is true, drops them when false, and releases the handle.</summary>
        int EndAddKeyframes(bool add, IntPtr batchH) => Edit(batchH, (Batch b) =>
        {
            if (add)
                foreach (Key key in b.Keys)
                    b.Stream.Keys[Insert(b.Stream, key.Time, key.Value)].Value = key.Value;
            handles.Remove(batchH);
        });

        // Markers and text documents

        int NewMarker(out IntPtr markerH) { markerH = NewHandle(new Marker()); return NONE; }
        int DisposeMarker(IntPtr markerH) => Edit(markerH, (Marker m) => handles.Remove(markerH));

        int GetMarkerString(int pluginID, IntPtr markerH, AEGP_MarkerStringType type, out IntPtr textH)
            => Read(markerH, (Marker m) => NewText(m.Strings.TryGetValue(type, out string text) ? text : ""), out textH);

        int SetMarkerString(IntPtr markerH, AEGP_MarkerStringType type, string text, int length)
            => Edit(markerH, (Marker m) => m.Strings[type] = text.Substring(0, Math.Min(length, text.Length)));

        int SetMarkerDuration(IntPtr markerH, ref A_Time duration)
        {
            A_Time value = duration;
            return Edit(markerH, (Marker m) => m.Duration = value);
        }

        int GetMarkerDuration(IntPtr markerH, out A_Time duration) => Read(markerH, (Marker m) => m.Duration, out duration);

        int GetNewText(int pluginID, IntPtr documentH, out IntPtr textH) => Read(documentH, (TextDocument d) => NewText(d.Text), out textH);

        int SetText(IntPtr documentH, string text, int length)
            => Edit(documentH, (TextDocument d) => d.Text = text.Substring(0, Math.Min(length, text.Length)));

        /// <summary>Host action: puts an effect on a layer, with one OneD parameter stream per value, and gives its reference.</summary>
        public IntPtr ApplyEffect(IntPtr layerH, params double[] values)
        {
            var effect = new Effect { Params = values.Select((v, i) => new Stream { Name = "Parameter " + (i + 1), Value = new AEGP_StreamVal2 { one_d = new AEGP_OneDVal { x = v } } }).ToList() };
            return Get<Layer>(layerH) == null ? IntPtr.Zero : NewHandle(effect);
        }
    }
}
