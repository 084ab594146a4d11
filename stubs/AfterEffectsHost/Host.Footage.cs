// A stand-in for After Effects: the footage calls of the plain host in Host.cs. It decodes no
// media; footage is the files it names, a size and a duration.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Adobe.AfterFX;

namespace AfterEffectsHost
{
    public partial class Host
    {
        class Footage
        {
            public IntPtr H;
            public string Name;
            public List<string> Files = new List<string>();
            public int Width, Height;
            public A_Time Duration;
            public AEGP_FootageLayerKey Key = new AEGP_FootageLayerKey { layer_idL = -1, layer_indexL = -1, nameAC = "" };
            public bool Solid, Added;
            public AEGP_ColorVal Color;
        }

        class FootageItem : Item { public Footage Footage; }

        int Keep(Footage footage, out IntPtr footageH)
        {
            footageH = footage.H = NewHandle(footage);
            return NONE;
        }

        int NewFootage4(int pluginID, string path, IntPtr layerInfo, ref AEGP_FileSequenceImportOptions options, bool dialog, IntPtr reserved, out IntPtr footageH)
            => NewFootage(path, layerInfo, options, out footageH);

        /// <summary>
        /// The style argument is ignored in this stub; in After Effects it decides whether the
        /// interpretation dialog shows or the interpretation is guessed.
        /// </summary>
        int NewFootage5(int pluginID, string path, IntPtr layerInfo, ref AEGP_FileSequenceImportOptions options, AEGP_InterpretationStyle style, IntPtr reserved, out IntPtr footageH)
            => NewFootage(path, layerInfo, options, out footageH);

        int NewFootage(string path, IntPtr layerInfo, AEGP_FileSequenceImportOptions options, out IntPtr footageH)
        {
            footageH = IntPtr.Zero;
            if (!File.Exists(path)) return PARAMETER;
            var footage = new Footage();
            if (options.all_in_folderB)
            {
                List<string> all = Directory.GetFiles(Path.GetDirectoryName(Path.GetFullPath(path)), "*" + Path.GetExtension(path))
                    .OrderBy(f => f, StringComparer.Ordinal).ToList();
                int first = options.start_frameL == -1 ? 0 : options.start_frameL;
                int last = options.end_frameL == -1 ? all.Count - 1 : options.end_frameL;
                footage.Files = all.Skip(first).Take(last - first + 1).ToList();
            }
            else
                footage.Files.Add(path);
            footage.Name = Path.GetFileName(footage.Files[0]);
            if (layerInfo != IntPtr.Zero)
                footage.Key = Marshal.PtrToStructure<AEGP_FootageLayerKey>(layerInfo);
            return Keep(footage, out footageH);
        }

        int NewPlaceholderFootage(int pluginID, string name, int width, int height, ref A_Time duration, out IntPtr footageH)
            => Keep(new Footage { Name = name, Width = width, Height = height, Duration = duration }, out footageH);

        int NewPlaceholderFootageWithPath4(int pluginID, string path, AEGP_Platform platform, int fileType, int width, int height, ref A_Time duration, out IntPtr footageH)
            => NewPlaceholderFootageWithPath(pluginID, path, platform, (AEGP_FileType)fileType, width, height, ref duration, out footageH);

        /// <summary>With AEGP_FileType_ANY the path must exist; with the other types it need not.</summary>
        int NewPlaceholderFootageWithPath(int pluginID, string path, AEGP_Platform platform, AEGP_FileType fileType, int width, int height, ref A_Time duration, out IntPtr footageH)
        {
            footageH = IntPtr.Zero;
            if (fileType == AEGP_FileType.AEGP_FileType_ANY && !File.Exists(path) && !Directory.Exists(path)) return PARAMETER;
            var footage = new Footage { Name = Path.GetFileName(path), Width = width, Height = height, Duration = duration };
            footage.Files.Add(path);
            return Keep(footage, out footageH);
        }

        int NewSolidFootage(string name, int width, int height, ref AEGP_ColorVal color, out IntPtr footageH)
            => Keep(new Footage { Name = name, Width = width, Height = height, Solid = true, Color = color }, out footageH);

        int AddFootageToProject(IntPtr footageH, IntPtr folderH, out IntPtr itemH)
        {
            itemH = IntPtr.Zero;
            Footage footage = Get<Footage>(footageH);
            Item folder = Get<Item>(folderH);
            if (footage == null || (folderH != IntPtr.Zero && folder == null)) return PARAMETER;
            footage.Added = true;
            itemH = AddItem(new FootageItem { Type = AEGP_ItemType.AEGP_ItemType_FOOTAGE, Name = footage.Name, Parent = folder,
                Width = footage.Width, Height = footage.Height, Duration = footage.Duration, Footage = footage });
            return NONE;
        }

        /// <summary>Releases footage that was never added; footage that was belongs to the project.</summary>
        int DisposeFootage(IntPtr footageH)
        {
            Footage footage = Get<Footage>(footageH);
            if (footage == null || footage.Added) return PARAMETER;
            handles.Remove(footageH);
            return NONE;
        }

        int GetMainFootageFromItem(IntPtr itemH, out IntPtr footageH) => Read(itemH, (FootageItem i) => i.Footage.H, out footageH);

        /// <summary>
        /// Always fails with a zero handle in this stub, while After Effects gives the proxy's
        /// footage for an item that has one.
        /// </summary>
        int GetProxyFootageFromItem(IntPtr itemH, out IntPtr footageH) { footageH = IntPtr.Zero; return PARAMETER; }

        int GetFootageNumFiles(IntPtr footageH, out int files, out int filesPerFrame)
        {
            // Fixed at 1 in this stub, while After Effects reports how many files make up each
            // frame.
            filesPerFrame = 1;
            return Read(footageH, (Footage f) => f.Files.Count, out files);
        }

        string FramePath(IntPtr footageH, int frame) => At(Get<Footage>(footageH)?.Files, frame);

        /// <summary>
        /// fileIndex is ignored in this stub, which keeps one file per frame; After Effects picks
        /// the file by that index.
        /// </summary>
        int GetFootagePath4(IntPtr footageH, int frame, int fileIndex, StringBuilder path) => Edit(FramePath(footageH, frame), f => path.Append(f));
        int GetFootagePath5(IntPtr footageH, int frame, int fileIndex, out IntPtr pathH) => Read(FramePath(footageH, frame), NewText, out pathH);

        /// <summary>Writes the path as UTF-16 with a terminator into the caller's buffer of bufferSize characters; A_Err_PARAMETER, nothing written, where it doesn't fit.</summary>
        int GetFootageUnicodePath(IntPtr footageH, int frame, int fileIndex, int bufferSize, IntPtr path)
        {
            string file = FramePath(footageH, frame);
            if (file == null || bufferSize < file.Length + 1) return PARAMETER;
            Marshal.Copy((file + "\0").ToCharArray(), 0, path, file.Length + 1);
            return NONE;
        }

        int GetFootageLayerKey(IntPtr footageH, out AEGP_FootageLayerKey key) => Read(footageH, (Footage f) => f.Key, out key);

        /// <summary>The solid behind a footage item; null for any other item, or for its proxy, which no call sets.</summary>
        Footage Solid(IntPtr itemH, bool proxy)
        {
            Footage footage = Get<FootageItem>(itemH)?.Footage;
            return footage != null && footage.Solid && !proxy ? footage : null;
        }

        int GetSolidFootageColor(IntPtr itemH, bool proxy, out AEGP_ColorVal color) => Read(Solid(itemH, proxy), f => f.Color, out color);

        int SetSolidFootageColor(IntPtr itemH, bool proxy, ref AEGP_ColorVal color)
        {
            AEGP_ColorVal value = color;
            return Edit(Solid(itemH, proxy), f => f.Color = value);
        }

        int SetSolidFootageDimensions(IntPtr itemH, bool proxy, int width, int height) => Edit(Solid(itemH, proxy), f =>
        {
            Item item = Get<Item>(itemH);
            item.Width = f.Width = width;
            item.Height = f.Height = height;
        });
    }
}
