// The library's example: a plug-in's work against the stand-in host in stubs/AfterEffectsHost.
using System;
using System.Runtime.InteropServices;
using Adobe.AfterFX;
using AfterEffectsHost;

class Program
{
    /// <summary>
    /// Kept static because Read frees every name handle through it, so Main must fill it before the
    /// first Read.
    /// </summary>
    static AEGP_MemorySuite1 memory;

    static void Main()
    {
        // The host's part: a project with two compositions.
        var host = new Host();
        // A_Time is value over scale, so 300/30 makes Main 10 seconds long, and 90/30 makes Title
        // below 3 seconds long.
        IntPtr main = host.NewComp("Main", 1920, 1080, new A_Time { value = 300, scale = 30 });
        IntPtr title = host.NewComp("Title", 1280, 720, new A_Time { value = 90, scale = 30 });

        // The plug-in's part: acquire the suites and read them.
        memory = Marshal.PtrToStructure<AEGP_MemorySuite1>(host.AcquireSuite("AEGP Memory Suite", 1));
        // The version number asked for must be the one whose layout the struct describes.
        var projects = Marshal.PtrToStructure<AEGP_ProjSuite5>(host.AcquireSuite("AEGP Project Suite", 5));
        var items = Marshal.PtrToStructure<AEGP_ItemSuite8>(host.AcquireSuite("AEGP Item Suite", 8));
        var layers = Marshal.PtrToStructure<AEGP_LayerSuite7>(host.AcquireSuite("AEGP Layer Suite", 7));

        // Places Title as a layer in Main; the new layer's handle is named next and is then listed
        // in the second loop.
        Check(layers.AEGP_AddLayer(title, main, out IntPtr layer));
        Check(layers.AEGP_SetLayerName(layer, "Opening title"));

        Check(projects.AEGP_GetProjectByIndex(0, out IntPtr project));
        Check(items.AEGP_GetFirstProjItem(project, out IntPtr item));
        // The increment clause fetches the next item and checks its error in the same step; a zero
        // handle ends the walk.
        for (; item != IntPtr.Zero; Check(items.AEGP_GetNextProjItem(project, item, out item)))
        {
            Check(items.AEGP_GetItemType(item, out AEGP_ItemType type));
            Check(items.AEGP_GetItemName(0, item, out IntPtr name));
            Check(items.AEGP_GetItemDimensions(item, out int width, out int height));
            Console.WriteLine($"{type} \"{Read(name)}\" {width} x {height}");
        }

        Check(layers.AEGP_GetCompNumLayers(main, out int count));
        for (int i = 0; i < count; i++)
        {
            Check(layers.AEGP_GetCompLayerByIndex(main, i, out IntPtr layerH));
            // The layer's name and its source's name arrive as two separate handles, and each
            // needs its own Read.
            Check(layers.AEGP_GetLayerName(0, layerH, out IntPtr layerName, out IntPtr sourceName));
            Console.WriteLine($"layer {i}: \"{Read(layerName)}\" from \"{Read(sourceName)}\"");
        }
    }

    /// <summary>Reads a name that the host handed over as a memory handle, and frees the handle.</summary>
    static string Read(IntPtr memH)
    {
        // The text is read only while the handle is locked, and the handle is unlocked before it
        // is freed.
        Check(memory.AEGP_LockMemHandle(memH, out IntPtr text));
        string value = Marshal.PtrToStringUni(text);
        Check(memory.AEGP_UnlockMemHandle(memH));
        Check(memory.AEGP_FreeMemHandle(memH));
        return value;
    }

    static void Check(int err)
    {
        // Any code other than A_Err_NONE stops the example with that number.
        if (err != (int)A_Err.A_Err_NONE)
            throw new InvalidOperationException("The host answered A_Err " + err);
    }
}
