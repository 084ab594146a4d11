using System;
using System.Runtime.InteropServices;

namespace Adobe.AfterFX
{
    /// <summary>
    /// Stored as a 2-byte short. LayerTime is 0 and CompTime is 1.
    /// </summary>
    public enum AEGP_LTimeMode : short
    {
        AEGP_LTimeMode_LayerTime,
        AEGP_LTimeMode_CompTime
    };

    /// <summary>Describes types of layer streams.</summary>
    public enum AEGP_LayerStream : Int32
    {
        /// <summary>
        /// At -1, this lies outside the BEGIN to END range, so a loop over that range never visits
        /// it.
        /// </summary>
        AEGP_LayerStream_NONE = -1,
        /// <summary>Obtain the layer's AnchorPoint stream.</summary>
        AEGP_LayerStream_ANCHORPOINT = 0,
        /// <summary>Obtain the layer's Position stream.</summary>
        AEGP_LayerStream_POSITION,
        /// <summary>Obtain the layer's Scale stream.</summary>
        AEGP_LayerStream_SCALE,
        /// <summary>Obtain the layer's Rotation stream. (Same as AEGP_LayerStream_ROTATE_Z).</summary>
        AEGP_LayerStream_ROTATION,
        /// <summary>
        /// The alias shares value 3 with ROTATION. OPACITY continues from it as 4, so the members
        /// after it keep their numbers.
        /// </summary>
        AEGP_LayerStream_ROTATE_Z = AEGP_LayerStream_ROTATION,
        /// <summary>Obtain the layer's Opacity stream.</summary>
        AEGP_LayerStream_OPACITY,
        /// <summary>Obtain the layer's Audio stream.</summary>
        AEGP_LayerStream_AUDIO,
        /// <summary>Obtain the layer's markers stream.</summary>
        AEGP_LayerStream_MARKER,
        /// <summary>Obtain the layer's Time Remapping stream.</summary>
        AEGP_LayerStream_TIME_REMAP,
        /// <summary>Obtain the layer's RotationX stream.</summary>
        AEGP_LayerStream_ROTATE_X,
        /// <summary>Obtain the layer's RotationY stream.</summary>
        AEGP_LayerStream_ROTATE_Y,
        /// <summary>Obtain the layer's OrientationStream stream.</summary>
        AEGP_LayerStream_ORIENTATION,
        /// <summary>Obtain the camera's Zoom stream.</summary>
        AEGP_LayerStream_ZOOM,
        /// <summary>Obtain the camera's DepthOfField stream.</summary>
        AEGP_LayerStream_DEPTH_OF_FIELD,
        /// <summary>Obtain the camera's FocusDistance stream.</summary>
        AEGP_LayerStream_FOCUS_DISTANCE,
        /// <summary>Obtain the camera's Aperture stream.</summary>
        AEGP_LayerStream_APERTURE,
        /// <summary>Obtain the camera's BlurLevel stream.</summary>
        AEGP_LayerStream_BLUR_LEVEL,

        /// <summary>Obtain the lights's Intensity stream.</summary>
        AEGP_LayerStream_INTENSITY,
        /// <summary>Obtain the lights's Color stream.</summary>
        AEGP_LayerStream_COLOR,
        /// <summary>Obtain the spot light's ConeAngle stream.</summary>
        AEGP_LayerStream_CONE_ANGLE,
        /// <summary>Obtain the spot light's ConeFeather stream.</summary>
        AEGP_LayerStream_CONE_FEATHER,
        /// <summary>Obtain the spot light's ShadowDarkness stream.</summary>
        AEGP_LayerStream_SHADOW_DARKNESS,
        /// <summary>Obtain the spot light's ShadowDiffusion stream.</summary>
        AEGP_LayerStream_SHADOW_DIFFUSION,

        /// <summary>Obtain the layer's AcceptsShadows stream.</summary>
        AEGP_LayerStream_ACCEPTS_SHADOWS,
        /// <summary>Obtain the layer's AcceptsLights stream.</summary>
        AEGP_LayerStream_ACCEPTS_LIGHTS,
        /// <summary>Obtain the layer's AmbientCoefficient stream.</summary>
        AEGP_LayerStream_AMBIENT_COEFF,
        /// <summary>Obtain the layer's DiffuseCoefficient stream.</summary>
        AEGP_LayerStream_DIFFUSE_COEFF,
        /// <summary>Obtain the layer's SpecularCoefficient stream.</summary>
        AEGP_LayerStream_SPECULAR_COEFF,
        /// <summary>Obtain the layer's SpecularShininess stream.</summary>
        AEGP_LayerStream_SHININESS_COEFF,
        /// <summary>Obtain the layer's CastsShadows stream.</summary>
        AEGP_LayerStream_CASTS_SHADOWS,
        /// <summary>Obtain the layer's LightTransmission stream.</summary>
        AEGP_LayerStream_LIGHT_TRANSMISSION,
        /// <summary>Obtain the layer's MetalCoefficient stream.</summary>
        AEGP_LayerStream_METAL_COEFF,
        /// <summary>Obtain text document stream (typically used for source text).</summary>
        AEGP_LayerStream_SOURCE_TEXT,

        /// <summary>
        /// BEGIN aliases ANCHORPOINT at 0. END is one past SOURCE_TEXT at 31, so BEGIN to END - 1
        /// covers exactly the 32 streams.
        /// </summary>
        AEGP_LayerStream_BEGIN = 0,
        /// <summary>End of list marker.</summary>
        AEGP_LayerStream_END = 32
    };

    /// <summary>Item in a list of layer streams.</summary>
    public struct AEGP_LayerStreamCollectionItem
    {
        /// <summary>
        /// The size is the marshalled size: the handle and the 4-byte stream value, padded to the
        /// handle's alignment, so 16 bytes on 64-bit and 8 on 32-bit.
        /// </summary>
        public static readonly Int32 Size = Marshal.SizeOf(typeof(AEGP_LayerStreamCollectionItem));

        public IntPtr layerH;
        public AEGP_LayerStream layer_stream;
    };

    /// <summary>Item in a list of layers.</summary>
    public struct AEGP_LayerCollectionItem
    {
        public IntPtr layerH;
    };

    /// <summary>Enumerates per-layer flags. A set bit means the flag is ON.
    /// For example, the "shy" flag is AEGP_LayerFlag_SHY.
    /// When querying/setting this state, ask for/pass in only the mask
    /// for just the one flag that you care about (ie: AEGP_LayerFlag_SHY).</summary>
    [FlagsAttribute]
    public enum AEGP_LayerFlags : Int32
    {
        /// <summary>All bits are clear.</summary>
        AEGP_LayerFlag_NONE = 0,
        /// <summary>Shows the video stream when composited.</summary>
        AEGP_LayerFlag_VIDEO_ACTIVE = 0x00000001,
        /// <summary>Plays the audio stream when composited.</summary>
        AEGP_LayerFlag_AUDIO_ACTIVE = 0x00000002,
        /// <summary>Renders video effects filters applied to layer.</summary>
        AEGP_LayerFlag_EFFECTS_ACTIVE = 0x00000004,
        /// <summary>Render motion blur.</summary>
        AEGP_LayerFlag_MOTION_BLUR = 0x00000008,
        /// <summary>Frame blend this layer when rendering.</summary>
        AEGP_LayerFlag_FRAME_BLENDING = 0x00000010,
        /// <summary>Layer is locked: can't edit.</summary>
        AEGP_LayerFlag_LOCKED = 0x00000020,
        /// <summary>Shy:&gt;if TRUE, this layer doesn't show up and is deselected in most user level change cases.</summary>
        AEGP_LayerFlag_SHY = 0x00000040,
        /// <summary>Collapse transformations: collapse the transfomations of a pre-comp. into its parent comp.</summary>
        AEGP_LayerFlag_COLLAPSE = 0x00000080,
        /// <summary>Layer orientation is computed from 3D position.</summary>
        AEGP_LayerFlag_AUTO_ORIENT_ROTATION = 0x00000100,
        /// <summary>Layer puts previous composited results through its own effects.</summary>
        AEGP_LayerFlag_ADJUSTMENT_LAYER = 0x00000200,
        /// <summary>Layer has inter-frame info that is used to calculate it's values.</summary>
        AEGP_LayerFlag_TIME_REMAPPING = 0x00000400,
        /// <summary>Layer is a true 3D layer.</summary>
        AEGP_LayerFlag_LAYER_IS_3D = 0x00000800,
        /// <summary>Layer will automatically orient (rotate) toward camera.</summary>
        AEGP_LayerFlag_LOOK_AT_CAMERA = 0x00001000,
        /// <summary>Layer will automatically orient (rotate) toward it's Point of interest.</summary>
        AEGP_LayerFlag_LOOK_AT_POI = 0x00002000,
        /// <summary>Layer will is soloed (forces all non-soloed layers off (if LIVE_SOLO is TRUE).</summary>
        AEGP_LayerFlag_SOLO = 0x00004000,
        /// <summary>Markers are locked (can't move).</summary>
        AEGP_LayerFlag_MARKERS_LOCKED = 0x00008000,
        /// <summary>Layer is a NULL object (for parenting).</summary>
        AEGP_LayerFlag_NULL_LAYER = 0x00010000,
        /// <summary>Hide locked masks in this layer (default=TRUE - masks don't show locked masks).</summary>
        AEGP_LayerFlag_HIDE_LOCKED_MASKS = 0x00020000,
        /// <summary>Layer is a guide layer.</summary>
        AEGP_LayerFlag_GUIDE_LAYER = 0x00040000,
        /// <summary>Layer will use AE's advanced Adaptive Resolution Frame blending. (False == use simple frame blend).</summary>
        AEGP_LayerFlag_ADVANCED_FRAME_BLENDING = 0x00080000,
        /// <summary>Layer's sub-layers (if it's a composition) renders separately instead of just flattened.</summary>
        AEGP_LayerFlag_SUBLAYERS_RENDER_SEPARATELY = 0x00100000
    };
}
