/*
 * Tests the host's stream, keyframe, marker and text-document suites by calling them the way a
 * plug-in would. Each suite is read from the host by name and version, and each call's error code
 * or out value is checked. The constructor builds a fresh Host with a "Main" composition that
 * holds one layer made from an "Inner" composition, and xUnit creates a new instance for each
 * test, so no state carries between tests. Stream handles come from the Stream helper, text handed
 * back in memory handles goes through the Text extension, and times are A_Time values over a scale
 * of 30 built by Time. Bad indexes, disposed handles and closed keyframe batches are expected to
 * fail with the parameter error.
 */
using System;
using Adobe.AfterFX;
using AfterEffectsHost;
using Xunit;
using static Adobe.AfterFX.Tests.Suites;
using static Adobe.AfterFX.AEGP_LayerStream;

namespace Adobe.AfterFX.Tests
{
    /// <summary>Streams, keyframes, markers and text.</summary>
    public class StreamTests
    {
        /// <summary>
        /// Every suite and handle used in a test comes from this host.
        /// </summary>
        readonly Host host = new Host();
        readonly AEGP_MemorySuite1 memory;
        readonly AEGP_StreamSuite4 streams;
        /// <summary>
        /// comp is the "Main" composition, and layer is the single layer the constructor places in
        /// it, sourced from the "Inner" composition.
        /// </summary>
        readonly IntPtr comp, layer;
        /// <summary>
        /// Time zero, passed by ref to most reads; it stays a plain field because C# cannot pass a
        /// readonly field as a ref argument outside the constructor.
        /// </summary>
        A_Time at = Time(0);

        public StreamTests()
        {
            memory = host.Read<AEGP_MemorySuite1>("AEGP Memory Suite", 1);
            streams = host.Read<AEGP_StreamSuite4>("AEGP Stream Suite", 4);
            // With the default scale of 30, a duration of 300 is ten seconds, which covers every
            // keyframe time used below (up to 90).
            comp = host.NewComp("Main", 100, 100, Time(300));
            host.Read<AEGP_LayerSuite6>("AEGP Layer Suite", 6).AEGP_AddLayer(host.NewComp("Inner", 100, 100, Time(300)), comp, out layer);
        }

        /// <summary>
        /// Fails the test unless the host returns no error, so callers can use the handle at once.
        /// </summary>
        IntPtr Stream(IntPtr layerH, AEGP_LayerStream which)
        {
            Assert.Equal(NONE, streams.AEGP_GetNewLayerStream(0, layerH, which, out IntPtr streamH));
            return streamH;
        }

        [Fact]
        public void ReadsAndSetsLayerAndEffectStreams()
        {
            IntPtr camera = host.NewLayer(comp, "Camera", AEGP_ObjectType.AEGP_ObjectType_CAMERA);
            // The test expects zoom to be legal only on the camera layer, and the marker stream
            // not to be legal on the camera.
            streams.AEGP_IsStreamLegal(layer, AEGP_LayerStream_ZOOM, out bool zoomOnAV);
            streams.AEGP_IsStreamLegal(camera, AEGP_LayerStream_ZOOM, out bool zoomOnCamera);
            streams.AEGP_IsStreamLegal(camera, AEGP_LayerStream_MARKER, out bool markerOnCamera);
            Assert.Equal((false, true, false), (zoomOnAV, zoomOnCamera, markerOnCamera));
            // An illegal stream is refused with the parameter error instead of returning a handle.
            Assert.Equal(PARAMETER, streams.AEGP_GetNewLayerStream(0, layer, AEGP_LayerStream_ZOOM, out _));

            IntPtr position = Stream(layer, AEGP_LayerStream_POSITION);
            IntPtr rotateX = Stream(camera, AEGP_LayerStream_ROTATE_X);
            // Names come back as memory handles; Text locks, reads, unlocks and frees each one, so
            // a handle can be read only once.
            streams.AEGP_GetStreamName(0, position, true, out IntPtr name);
            streams.AEGP_GetStreamName(0, rotateX, true, out IntPtr rotateName);
            streams.AEGP_GetStreamType(position, out AEGP_StreamType type);
            streams.AEGP_GetStreamType(rotateX, out AEGP_StreamType rotateType);
            streams.AEGP_CanVaryOverTime(position, out bool canVary);
            Assert.Equal(("Position", "Rotate X", AEGP_StreamType.AEGP_StreamType_ThreeD_SPATIAL, AEGP_StreamType.AEGP_StreamType_OneD, true),
                (memory.Text(name), memory.Text(rotateName), type, rotateType, canVary));

            // A stream value carries the stream it belongs to, and the three-dimensional member of
            // the value union holds the data for position.
            var value = new AEGP_StreamValue2 { streamH = position, val = new AEGP_StreamVal2 { three_d = new AEGP_ThreeDVal { x = 10, y = 20, z = 30 } } };
            Assert.Equal(NONE, streams.AEGP_SetStreamValue(0, position, ref value));
            // With no keyframes the stream holds one value, so reading at time zero returns what
            // was just set, along with the stream handle it came from.
            Assert.Equal(NONE, streams.AEGP_GetNewStreamValue(0, position, AEGP_LTimeMode.AEGP_LTimeMode_CompTime, ref at, false, out AEGP_StreamValue2 read));
            Assert.Equal((position, 20.0), (read.streamH, read.val.three_d.y));
            Assert.Equal(NONE, streams.AEGP_DisposeStreamValue(ref read));
            var streamType = AEGP_StreamType.AEGP_StreamType_NO_DATA;
            // This read needs no stream handle; streamType starts as NO_DATA and the call
            // overwrites it with the stream's type.
            streams.AEGP_GetLayerStreamValue(layer, AEGP_LayerStream_POSITION, AEGP_LTimeMode.AEGP_LTimeMode_CompTime, ref at, false, out AEGP_StreamVal2 direct, ref streamType);
            Assert.Equal((30.0, AEGP_StreamType.AEGP_StreamType_ThreeD_SPATIAL), (direct.three_d.z, streamType));
            Assert.Equal(NONE, streams.AEGP_DisposeStream(position));
            // A disposed handle is rejected, not read.
            Assert.Equal(PARAMETER, streams.AEGP_GetStreamType(position, out _));

            // The effect gets two parameter streams; indexes are zero-based, so index 1 reads the
            // second value, 2.0, and index 2 equals the count and is refused.
            IntPtr effect = host.ApplyEffect(layer, 0.5, 2.0);
            streams.AEGP_GetEffectNumParamStreams(effect, out int count);
            Assert.Equal(NONE, streams.AEGP_GetNewEffectStreamByIndex(0, effect, 1, out IntPtr param));
            streams.AEGP_GetNewStreamValue(0, param, AEGP_LTimeMode.AEGP_LTimeMode_CompTime, ref at, false, out read);
            Assert.Equal((2, 2.0), (count, read.val.one_d.x));
            Assert.Equal(PARAMETER, streams.AEGP_GetNewEffectStreamByIndex(0, effect, 2, out _));
        }

        [Fact]
        public void InsertsChangesAndDeletesKeyframesThroughSuite4()
        {
            var keys = host.Read<AEGP_KeyframeSuite4>("AEGP Keyframe Suite", 4);
            // The opacity stream has no keyframes yet, so setting it to 100 sets its one static
            // value.
            IntPtr opacity = Stream(layer, AEGP_LayerStream_OPACITY);
            var hundred = new AEGP_StreamValue2 { streamH = opacity, val = new AEGP_StreamVal2 { one_d = new AEGP_OneDVal { x = 100 } } };
            streams.AEGP_SetStreamValue(0, opacity, ref hundred);

            A_Time second = Time(30), third = Time(60);
            // The first key, at frame 60, is the only key, so it gets index 0.
            Assert.Equal(NONE, keys.AEGP_InsertKeyframe(opacity, AEGP_LTimeMode.AEGP_LTimeMode_CompTime, ref third, out int thirdIndex));
            var half = new AEGP_StreamValue2 { streamH = opacity, val = new AEGP_StreamVal2 { one_d = new AEGP_OneDVal { x = 50 } } };
            Assert.Equal(NONE, keys.AEGP_SetKeyframeValue(opacity, thirdIndex, ref half));
            // Keys stay sorted by time, so a key at frame 30 takes index 0 and moves the frame-60
            // key to index 1; the test expects the new key's value to be 50, taken from the
            // existing key.
            keys.AEGP_InsertKeyframe(opacity, AEGP_LTimeMode.AEGP_LTimeMode_CompTime, ref second, out int secondIndex);
            // Inserting at a time that already has a key returns that key's index, 1, and adds
            // nothing, so the count stays 2.
            keys.AEGP_InsertKeyframe(opacity, AEGP_LTimeMode.AEGP_LTimeMode_CompTime, ref third, out int again);
            keys.AEGP_GetStreamNumKFs(opacity, out int count);
            keys.AEGP_GetKeyframeTime(opacity, 1, AEGP_LTimeMode.AEGP_LTimeMode_CompTime, out A_Time time);
            keys.AEGP_GetNewKeyframeValue(0, opacity, 0, out AEGP_StreamValue2 value);
            Assert.Equal((0, 0, 1, 2, 60, 50.0), (thirdIndex, secondIndex, again, count, time.value, value.val.one_d.x));

            A_Time before = Time(0), between = Time(45), after = Time(90);
            // Reads the stream's value at a given time, so values between and around the keys can
            // be checked.
            double At(ref A_Time t)
            {
                streams.AEGP_GetNewStreamValue(0, opacity, AEGP_LTimeMode.AEGP_LTimeMode_CompTime, ref t, false, out AEGP_StreamValue2 v);
                return v.val.one_d.x;
            }
            // With keys at frame 30 (value 50) and frame 60 (value 100), the test expects 50
            // before the first key, 50 at frame 45, and 100 after the last key.
            keys.AEGP_SetKeyframeValue(opacity, 1, ref hundred);
            Assert.Equal((50.0, 50.0, 100.0), (At(ref before), At(ref between), At(ref after)));

            Assert.Equal(NONE, keys.AEGP_DeleteKeyframe(opacity, 0));
            // Only one key is left after the delete, so index 1 is out of range.
            Assert.Equal(PARAMETER, keys.AEGP_DeleteKeyframe(opacity, 1));
            Assert.Equal(PARAMETER, keys.AEGP_GetKeyframeTime(opacity, 1, AEGP_LTimeMode.AEGP_LTimeMode_CompTime, out _));

            // Indexes returned by AddKeyframes count within the batch: the keys at frames 0 and 90
            // get 0 and 1, although after commit the frame-90 key sits at stream index 2.
            Assert.Equal(NONE, keys.AEGP_StartAddKeyframes(opacity, out IntPtr batch));
            keys.AEGP_AddKeyframes(batch, AEGP_LTimeMode.AEGP_LTimeMode_CompTime, ref before, out int first);
            keys.AEGP_AddKeyframes(batch, AEGP_LTimeMode.AEGP_LTimeMode_CompTime, ref after, out int last);
            keys.AEGP_SetAddKeyframe(batch, last, ref half);
            // The batch holds two entries, so index 2 is refused.
            Assert.Equal(PARAMETER, keys.AEGP_SetAddKeyframe(batch, 2, ref half));
            // Passing true commits the batch, giving 3 keys: the remaining frame-60 key plus the
            // keys at frames 0 and 90.
            Assert.Equal(NONE, keys.AEGP_EndAddKeyframes(true, batch));
            keys.AEGP_GetStreamNumKFs(opacity, out count);
            Assert.Equal((0, 1, 3, 50.0), (first, last, count, At(ref after)));
            // Once ended, the batch handle no longer accepts keys.
            Assert.Equal(PARAMETER, keys.AEGP_AddKeyframes(batch, AEGP_LTimeMode.AEGP_LTimeMode_CompTime, ref after, out _));

            keys.AEGP_StartAddKeyframes(opacity, out batch);
            keys.AEGP_AddKeyframes(batch, AEGP_LTimeMode.AEGP_LTimeMode_CompTime, ref between, out _);
            // Passing false drops the batch, so the key at frame 45 is never added and the count
            // stays 3.
            keys.AEGP_EndAddKeyframes(false, batch);
            keys.AEGP_GetStreamNumKFs(opacity, out count);
            Assert.Equal(3, count);
        }

        [Fact]
        public void SetsKeyframeFlagsAndInterpolationThroughSuite3()
        {
            // This older suite version uses AEGP_StreamValue rather than AEGP_StreamValue2.
            var keys = host.Read<AEGP_KeyframeSuite3>("AEGP Keyframe Suite", 3);
            IntPtr scale = Stream(layer, AEGP_LayerStream_SCALE);
            A_Time later = Time(15);
            keys.AEGP_InsertKeyframe(scale, AEGP_LTimeMode.AEGP_LTimeMode_CompTime, ref at, out int index);
            // Keys at frames 0 and 15 get indexes 0 and 1.
            keys.AEGP_InsertKeyframe(scale, AEGP_LTimeMode.AEGP_LTimeMode_CompTime, ref later, out int laterIndex);

            var value = new AEGP_StreamValue { streamH = scale, val = new AEGP_StreamVal { three_d = new AEGP_ThreeDVal { x = 150, y = 75 } } };
            Assert.Equal(NONE, keys.AEGP_SetKeyframeValue(scale, index, ref value));
            keys.AEGP_GetNewKeyframeValue(0, scale, index, out AEGP_StreamValue read);
            var keys4 = host.Read<AEGP_KeyframeSuite4>("AEGP Keyframe Suite", 4);
            // The same key read through version 4 and its larger value struct gives the same
            // numbers as version 3.
            keys4.AEGP_GetNewKeyframeValue(0, scale, index, out AEGP_StreamValue2 read2);
            Assert.Equal((75.0, 150.0), (read.val.three_d.y, read2.val.three_d.x));

            keys.AEGP_GetKeyframeFlags(scale, index, out AEGP_KeyframeFlags flags);
            keys.AEGP_GetKeyframeInterpolation(scale, index, out var inInterp, out var outInterp);
            Assert.Equal((AEGP_KeyframeFlags.AEGP_KeyframeFlag_NONE, AEGP_KeyframeInterpolationType.AEGP_KeyInterp_LINEAR), (flags, inInterp));
            // Each flag is set or cleared on its own, so clearing ROVING leaves only
            // SPATIAL_CONTINUOUS set.
            keys.AEGP_SetKeyframeFlag(scale, index, AEGP_KeyframeFlags.AEGP_KeyframeFlag_ROVING, true);
            keys.AEGP_SetKeyframeFlag(scale, index, AEGP_KeyframeFlags.AEGP_KeyframeFlag_SPATIAL_CONTINUOUS, true);
            keys.AEGP_SetKeyframeFlag(scale, index, AEGP_KeyframeFlags.AEGP_KeyframeFlag_ROVING, false);
            Assert.Equal(NONE, keys.AEGP_SetKeyframeInterpolation(scale, index, AEGP_KeyframeInterpolationType.AEGP_KeyInterp_HOLD, AEGP_KeyframeInterpolationType.AEGP_KeyInterp_BEZIER));
            keys.AEGP_GetKeyframeFlags(scale, index, out flags);
            keys.AEGP_GetKeyframeInterpolation(scale, index, out inInterp, out outInterp);
            // Flags belong to a single key, so the key at frame 15 keeps NONE.
            keys.AEGP_GetKeyframeFlags(scale, laterIndex, out AEGP_KeyframeFlags laterFlags);
            Assert.Equal((AEGP_KeyframeFlags.AEGP_KeyframeFlag_SPATIAL_CONTINUOUS, AEGP_KeyframeInterpolationType.AEGP_KeyInterp_HOLD,
                AEGP_KeyframeInterpolationType.AEGP_KeyInterp_BEZIER, AEGP_KeyframeFlags.AEGP_KeyframeFlag_NONE), (flags, inInterp, outInterp, laterFlags));
            // Only two keys exist, so index 2 is out of range.
            Assert.Equal(PARAMETER, keys.AEGP_GetKeyframeFlags(scale, 2, out _));

            Assert.Equal(NONE, keys.AEGP_StartAddKeyframes(scale, out IntPtr batch));
            A_Time end = Time(90);
            keys.AEGP_AddKeyframes(batch, AEGP_LTimeMode.AEGP_LTimeMode_CompTime, ref end, out int added);
            keys.AEGP_SetAddKeyframe(batch, added, ref value);
            // The committed key at frame 90 follows the keys at frames 0 and 15, so it is read
            // back at stream index 2.
            keys.AEGP_EndAddKeyframes(true, batch);
            keys.AEGP_GetNewKeyframeValue(0, scale, 2, out read);
            Assert.Equal(150.0, read.val.three_d.x);
        }

        [Fact]
        public void MakesMarkersAndPutsOneOnALayer()
        {
            var markers = host.Read<AEGP_MarkerSuite2>("AEGP Marker Suite", 2);
            // NewMarker hands out a new marker handle; outro is disposed at the end of the test.
            Assert.Equal(NONE, markers.AEGP_NewMarker(out IntPtr intro));
            markers.AEGP_NewMarker(out IntPtr outro);
            // The last argument limits how many characters are kept: 5 keeps "Intro" of "Intro
            // starts", while "Outro" has exactly 5 characters.
            Assert.Equal(NONE, markers.AEGP_SetMarkerString(intro, AEGP_MarkerStringType.AEGP_MarkerString_COMMENT, "Intro starts", 5));
            markers.AEGP_SetMarkerString(outro, AEGP_MarkerStringType.AEGP_MarkerString_COMMENT, "Outro", 5);
            A_Time duration = Time(45);
            Assert.Equal(NONE, markers.AEGP_SetMarkerDuration(intro, ref duration));
            markers.AEGP_GetMarkerString(0, intro, AEGP_MarkerStringType.AEGP_MarkerString_COMMENT, out IntPtr comment);
            // The chapter string is never set, so it reads back as empty; likewise outro's
            // duration was never set and reads as 0.
            markers.AEGP_GetMarkerString(0, intro, AEGP_MarkerStringType.AEGP_MarkerString_CHAPTER, out IntPtr chapter);
            markers.AEGP_GetMarkerString(0, outro, AEGP_MarkerStringType.AEGP_MarkerString_COMMENT, out IntPtr outroComment);
            markers.AEGP_GetMarkerDuration(intro, out A_Time read);
            markers.AEGP_GetMarkerDuration(outro, out A_Time outroDuration);
            Assert.Equal(("Intro", "", "Outro", 45, 0), (memory.Text(comment), memory.Text(chapter), memory.Text(outroComment), read.value, outroDuration.value));

            var keys = host.Read<AEGP_KeyframeSuite4>("AEGP Keyframe Suite", 4);
            // The layer's marker stream holds markers as keyframe values.
            IntPtr marker = Stream(layer, AEGP_LayerStream_MARKER);
            streams.AEGP_GetStreamType(marker, out AEGP_StreamType type);
            keys.AEGP_InsertKeyframe(marker, AEGP_LTimeMode.AEGP_LTimeMode_CompTime, ref at, out int index);
            // The marker is stored by its pointer, and the read-back returns that same pointer,
            // intro.
            var value = new AEGP_StreamValue2 { streamH = marker, val = new AEGP_StreamVal2 { markerP = intro } };
            keys.AEGP_SetKeyframeValue(marker, index, ref value);
            keys.AEGP_GetNewKeyframeValue(0, marker, index, out AEGP_StreamValue2 onLayer);
            Assert.Equal((AEGP_StreamType.AEGP_StreamType_MARKER, intro), (type, onLayer.val.markerP));

            Assert.Equal(NONE, markers.AEGP_DisposeMarker(outro));
            // A disposed marker is rejected.
            Assert.Equal(PARAMETER, markers.AEGP_GetMarkerDuration(outro, out _));
        }

        [Fact]
        public void ReadsAndSetsATextLayersText()
        {
            var text = host.Read<AEGP_TextDocumentSuite1>("AEGP Text Document Suite", 1);
            IntPtr title = host.NewLayer(comp, "Title", AEGP_ObjectType.AEGP_ObjectType_TEXT);
            // Two text layers are made so one can be changed while the other stays untouched.
            IntPtr credits = host.NewLayer(comp, "Credits", AEGP_ObjectType.AEGP_ObjectType_TEXT);
            var type = AEGP_StreamType.AEGP_StreamType_NO_DATA;
            streams.AEGP_GetLayerStreamValue(title, AEGP_LayerStream_SOURCE_TEXT, AEGP_LTimeMode.AEGP_LTimeMode_CompTime, ref at, false, out AEGP_StreamVal2 titleValue, ref type);
            // Both reads share the ref type variable, so the assertion below checks the type
            // reported by the second read.
            streams.AEGP_GetLayerStreamValue(credits, AEGP_LayerStream_SOURCE_TEXT, AEGP_LTimeMode.AEGP_LTimeMode_CompTime, ref at, false, out AEGP_StreamVal2 creditsValue, ref type);
            Assert.Equal(AEGP_StreamType.AEGP_StreamType_TEXT_DOCUMENT, type);

            // A length of 5 keeps "Hello" of "Hello world".
            Assert.Equal(NONE, text.AEGP_SetText(titleValue.text_documentH, "Hello world", 5));
            text.AEGP_GetNewText(0, titleValue.text_documentH, out IntPtr titleText);
            // The credits layer's text is still empty, so setting the title's text did not change
            // any other layer.
            Assert.Equal(NONE, text.AEGP_GetNewText(0, creditsValue.text_documentH, out IntPtr creditsText));
            Assert.Equal(("Hello", ""), (memory.Text(titleText), memory.Text(creditsText)));
            // A layer handle is not a text document and is refused with the parameter error.
            Assert.Equal(PARAMETER, text.AEGP_SetText(layer, "Not a document", 3));
        }
    }
}
