/*
 * Wraps a native face-detection and face-recognition library and its webcam capture in static
 * managed calls. The private extern declarations take raw pointers and fixed-size buffers. The
 * public drn_ wrappers shorten strings to fixed lengths, allocate unmanaged buffers, read the
 * native arrays back into managed arrays, and free the buffers in finally blocks. Images pass
 * between System.Drawing and a one-byte-per-pixel grayscale array laid out row by row, through
 * ImageFromData and DataFromImage. The code's own comments mark drn_load and drn_webcam_load as
 * the calls to make first, with the matching unload calls to end.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace DeterecoNet
{
  /// <summary>
  /// Describes one capture mode of a webcam, filled in by drn_webcam_mode_list from four parallel
  /// native arrays.
  /// </summary>
  public struct WebcamModeStruct
  {
    public int FrameWidth;
    public int FrameHeight;
    public int FrameRate;
    /// <summary>
    /// Read as an ANSI string from a 50-byte slot of the native format list.
    /// </summary>
    public string InputFormat;
  }

  /// <summary>
  /// Holds only static members and no state of its own; any loaded session or webcam lives on the
  /// native side between calls.
  /// </summary>
  public class AllMethods
  {
    // DR_License methods
    [DllImport("detereco.dll", CharSet = CharSet.Ansi, EntryPoint = "?dr_load@@YA_NQAD@Z")]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool dr_load(
      [MarshalAs(UnmanagedType.LPStr)] string license_key);

    /// <summary>
    /// Takes a name that drn_facemodel_delete has already cut to at most 50 characters.
    /// </summary>
    [DllImport("detereco.dll", CharSet = CharSet.Ansi, EntryPoint = "?dr_facemodel_delete@@YA_NQAD@Z")]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool dr_facemodel_delete(
      [MarshalAs(UnmanagedType.LPStr)] string facemodel_name);

    [DllImport("detereco.dll", CharSet = CharSet.Ansi, EntryPoint = "?dr_unload@@YA_NXZ")]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool dr_unload();

    /// <summary>
    /// The char array is marshalled with one byte per element (I1), so the native side writes ANSI
    /// bytes into a 255-element buffer.
    /// </summary>
    [DllImport("detereco.dll", CharSet = CharSet.Ansi, EntryPoint = "?dr_last_error@@YA_NAAY0PP@D@Z")]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool dr_last_error(
      [In][Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I1, SizeConst = 255)] char[] last_error);

    /// <summary>
    /// Returns only the count, which drn_facemodel_list uses to size its buffer before asking for
    /// the names.
    /// </summary>
    [DllImport("detereco.dll", CharSet = CharSet.Ansi, EntryPoint = "?dr_facemodel_list_size@@YA_NAAH@Z")]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool dr_facemodel_list_size(
      out int out_arr_size);

    /// <summary>
    /// Writes the names into the passed buffer as consecutive 50-byte slots; the wrapper reads each
    /// slot at an offset of index times 50.
    /// </summary>
    [DllImport("detereco.dll", CharSet = CharSet.Ansi, EntryPoint = "?dr_facemodel_list@@YA_NAAPAY0DC@D@Z")]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool dr_facemodel_list(
      ref IntPtr out_arr_facemodel_name);


    // Webcam methods
    [DllImport("detereco.dll", CharSet = CharSet.Ansi, EntryPoint = "?dr_webcam_list_size@@YA_NAAH@Z")]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool dr_webcam_list_size(
      out int out_arr_size);

    /// <summary>
    /// Same slot layout as the face model list: 50 bytes per webcam name.
    /// </summary>
    [DllImport("detereco.dll", CharSet = CharSet.Ansi, EntryPoint = "?dr_webcam_list@@YA_NAAPAY0DC@D@Z")]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool dr_webcam_list(
      ref IntPtr out_arr_webcam_name);

    /// <summary>
    /// The mode id indexes the list that drn_webcam_mode_list returns for the same webcam id.
    /// </summary>
    [DllImport("detereco.dll", CharSet = CharSet.Ansi, EntryPoint = "?dr_webcam_load@@YA_NHH@Z")]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool dr_webcam_load(
      int webcam_id, int webcam_mode_id);

    [DllImport("detereco.dll", CharSet = CharSet.Ansi, EntryPoint = "?dr_webcam_unload@@YA_NXZ")]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool dr_webcam_unload();

    /// <summary>
    /// Returns the number of modes for one webcam, which sizes the four arrays passed to
    /// dr_webcam_mode_list.
    /// </summary>
    [DllImport("detereco.dll", CharSet = CharSet.Ansi, EntryPoint = "?dr_webcam_mode_list_size@@YA_NHAAH@Z")]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool dr_webcam_mode_list_size(
      int webcam_id, out int out_arr_size);

    /// <summary>
    /// Fills four parallel arrays, with entry i of each describing mode i: three arrays of 4-byte
    /// ints and one of 50-byte format strings.
    /// </summary>
    [DllImport("detereco.dll", CharSet = CharSet.Ansi, EntryPoint = "?dr_webcam_mode_list@@YA_NHAAPAH00AAPAY0DC@D@Z")]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool dr_webcam_mode_list(
      int webcam_id,
      ref IntPtr out_arr_frame_width, ref IntPtr out_arr_frame_height, ref IntPtr out_arr_frame_rate, ref IntPtr out_arr_input_format);

    /// <summary>
    /// Writes one byte per pixel into a buffer whose size the caller computes as frame width times
    /// frame height.
    /// </summary>
    [DllImport("detereco.dll", CharSet = CharSet.Ansi, EntryPoint = "?dr_webcamd_capture_image@@YA_NAAPAE@Z")]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool dr_webcamd_capture_image(
      ref IntPtr out_image_data);

    #region Native Methods

    /// <summary>
    /// Releases the GDI bitmap handle that Bitmap.GetHbitmap creates; ImageFromData calls it once
    /// the managed Image has been built from that handle.
    /// </summary>
    [DllImport("gdi32.dll")]
    public static extern bool DeleteObject(IntPtr hObject);

    #endregion


    // Face Recognition Methods
    [DllImport("detereco.dll", CharSet = CharSet.Ansi, EntryPoint = "?dr_detect_faces@@YA_NPAEHHAAPAH111AAH@Z")]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool dr_detect_faces(
      byte[] image_data, int image_width, int image_height,
      ref IntPtr out_arr_face_rect_X, ref IntPtr out_arr_face_rect_Y, ref IntPtr out_arr_face_rect_width, ref IntPtr out_arr_face_rect_height, out int out_arr_size);

    /// <summary>
    /// Adds one face rectangle of a grayscale image to the named face model; drn_facemodel_update
    /// calls it once per rectangle.
    /// </summary>
    [DllImport("detereco.dll", CharSet = CharSet.Ansi, EntryPoint = "?dr_facemodel_update@@YA_NPAEHHHHHHQAD@Z")]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool dr_facemodel_update(
      byte[] image_data, int image_width, int image_height,
      int face_rect_X, int face_rect_Y, int face_rect_width, int face_rect_height,
      [MarshalAs(UnmanagedType.LPStr)] string facemodel_name);

    /// <summary>
    /// Writes the matched model name into a 50-element byte buffer; accuracy is passed through
    /// unchanged from the caller.
    /// </summary>
    [DllImport("detereco.dll", CharSet = CharSet.Ansi, EntryPoint = "?dr_identify_face@@YA_NPAEHHHHHHHAAY0DC@D@Z")]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool dr_identify_face(
      byte[] image_data, int image_width, int image_height,
      int face_rect_X, int face_rect_Y, int face_rect_width, int face_rect_height, int accuracy,
        [In][Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I1, SizeConst = 50)] char[] facemodel_name);



    //use this method first
    public static bool drn_load(string license_key)
    {
      // A key longer than 36 characters is cut to its first 36, so a 40-character key reaches the
      // native side as 36 characters; a null key throws on Length.
      if (license_key.Length > 36)
      {
        return dr_load(license_key.Substring(0, 36));
      }
      else
      {
        return dr_load(license_key);
      }
    }

    public static bool drn_facemodel_delete(string facemodel_name)
    {
      // Names are limited to 50 characters, matching the 50-byte name slots used by the list and
      // identify calls.
      if (facemodel_name.Length > 50)
      {
        return dr_facemodel_delete(facemodel_name.Substring(0, 50));
      }
      else
      {
        return dr_facemodel_delete(facemodel_name);
      }
    }

    //destroy detereco instance
    public static bool drn_unload()
    {
      return dr_unload();
    }

    public static bool drn_last_error(out string last_error)
    {
      // The native side fills a fixed 255-character buffer; the text ends at the first NUL.
      char[] buffer = new char[255];
      bool success = dr_last_error(buffer);
      // Keeps only the text before the first NUL and trims spaces, so unused buffer space never
      // shows up in the message.
      last_error = new string(buffer).Split('\0')[0].Trim();
      return success;
    }

    public static bool drn_facemodel_list(out string[] out_arr_facemodel_name)
    {
      bool success;
      int ptr_size = 0;
      IntPtr ptr = IntPtr.Zero;
      int i;
      // When the size call fails or reports zero models, no buffer is allocated and an empty array
      // is returned with the size call's result.
      success = dr_facemodel_list_size(out ptr_size);
      if (success && ptr_size > 0)
      {
        out_arr_facemodel_name = new string[ptr_size];
        try
        {
          // One 50-byte slot per name: for 3 names this allocates 150 bytes, and name 2 starts at
          // offset 100.
          ptr = Marshal.AllocHGlobal(ptr_size * 50);
          // ptr is passed by reference, so every read and the final free use whatever address the
          // call leaves in it.
          success = dr_facemodel_list(ref ptr);
          for (i = 0; i < out_arr_facemodel_name.Length; i++)
          {
            if (i == 0)
            {
              out_arr_facemodel_name[0] = Marshal.PtrToStringAnsi(ptr);
            }
            else
            {
              // Offsets are added to the 32-bit value of the pointer, one slot of 50 bytes per
              // index.
              IntPtr address = new IntPtr(ptr.ToInt32() + (i * 50));
              out_arr_facemodel_name[i] = Marshal.PtrToStringAnsi(address);
            }
          }
        }
        finally
        {
          // The finally block frees the buffer even when a read throws, so the unmanaged memory
          // does not outlive the call.
          if (ptr != IntPtr.Zero)
          {
            Marshal.FreeHGlobal(ptr);
          }
        }
      }
      else
      {
        out_arr_facemodel_name = new string[0];
      }
      return success;
    }

    public static bool drn_webcam_list(out string[] out_arr_webcam_name)
    {
      bool success;
      int ptr_size = 0;
      IntPtr ptr = IntPtr.Zero;
      int i;
      // Same two-step pattern as drn_facemodel_list: ask for the count, then fetch the names into
      // 50-byte slots.
      success = dr_webcam_list_size(out ptr_size);
      if (success && ptr_size > 0)
      {
        out_arr_webcam_name = new string[ptr_size];
        try
        {
          ptr = Marshal.AllocHGlobal(ptr_size * 50);
          success = dr_webcam_list(ref ptr);
          // The loop is bounded by ptr_size, which equals the length of out_arr_webcam_name.
          for (i = 0; i < ptr_size; i++)
          {
            if (i == 0)
            {
              out_arr_webcam_name[0] = Marshal.PtrToStringAnsi(ptr);
            }
            else
            {
              IntPtr address = new IntPtr(ptr.ToInt32() + (i * 50));
              out_arr_webcam_name[i] = Marshal.PtrToStringAnsi(address);
            }
          }
        }
        finally
        {
          if (ptr != IntPtr.Zero)
          {
            Marshal.FreeHGlobal(ptr);
          }
        }
      }
      else
      {
        out_arr_webcam_name = new string[0];
      }
      return success;
    }

    //use this method first
    public static bool drn_webcam_load(int webcam_id, int webcam_mode_id)
    {
      // Both ids are passed as they are; valid values come from drn_webcam_list and
      // drn_webcam_mode_list.
      return dr_webcam_load(webcam_id, webcam_mode_id);
    }

    //destroy detereco webcam instance
    public static bool drn_webcam_unload()
    {
      return dr_webcam_unload();
    }

    public static bool drn_webcam_mode_list(int webcam_id, out WebcamModeStruct[] out_webcam_mode)
    {
      bool success;
      int ptr_size = 0;
      IntPtr ptr_width = IntPtr.Zero;
      IntPtr ptr_height = IntPtr.Zero;
      IntPtr ptr_rate = IntPtr.Zero;
      IntPtr ptr_input = IntPtr.Zero;
      int i;
      // The mode count sizes all four buffers, so it must come from the same webcam_id that is
      // used for the list call.
      success = dr_webcam_mode_list_size(webcam_id, out ptr_size);
      // Writes the reported count and the success flag to the console.
      Console.WriteLine(ptr_size.ToString() + success.ToString());
      if (success && ptr_size > 0)
      {
        out_webcam_mode = new WebcamModeStruct[ptr_size];
        try
        {
          // With 4 modes this allocates 200 bytes for formats and 16 bytes for each int array.
          ptr_input = Marshal.AllocHGlobal(ptr_size * 50);
          ptr_width = Marshal.AllocHGlobal(ptr_size * 4);
          ptr_height = Marshal.AllocHGlobal(ptr_size * 4);
          ptr_rate = Marshal.AllocHGlobal(ptr_size * 4);

          success = dr_webcam_mode_list(webcam_id, ref ptr_width, ref ptr_height, ref ptr_rate, ref ptr_input);
          for (i = 0; i < ptr_size; i++)
          {
            if (i == 0)
            {
              out_webcam_mode[0].InputFormat = Marshal.PtrToStringAnsi(ptr_input);
              out_webcam_mode[0].FrameWidth = Marshal.ReadInt32(ptr_width);
              out_webcam_mode[0].FrameHeight = Marshal.ReadInt32(ptr_height);
              out_webcam_mode[0].FrameRate = Marshal.ReadInt32(ptr_rate);
            }
            else
            {
              // For mode 2, the format is read at byte offset 100 and width, height and rate at
              // offset 8 of their own arrays.
              IntPtr temp_input = new IntPtr(ptr_input.ToInt32() + (i * 50));
              out_webcam_mode[i].InputFormat = Marshal.PtrToStringAnsi(temp_input);
              IntPtr temp_width = new IntPtr(ptr_width.ToInt32() + (i * 4));
              out_webcam_mode[i].FrameWidth = Marshal.ReadInt32(temp_width);
              IntPtr temp_height = new IntPtr(ptr_height.ToInt32() + (i * 4));
              out_webcam_mode[i].FrameHeight = Marshal.ReadInt32(temp_height);
              IntPtr temp_rate = new IntPtr(ptr_rate.ToInt32() + (i * 4));
              out_webcam_mode[i].FrameRate = Marshal.ReadInt32(temp_rate);
            }
          }
        }
        finally
        {
          // Each of the four buffers is freed on its own, so any buffer that was allocated is
          // released even if a later allocation threw.
          if (ptr_input != IntPtr.Zero)
          {
            Marshal.FreeHGlobal(ptr_input);
          }
          if (ptr_width != IntPtr.Zero)
          {
            Marshal.FreeHGlobal(ptr_width);
          }
          if (ptr_height != IntPtr.Zero)
          {
            Marshal.FreeHGlobal(ptr_height);
          }
          if (ptr_rate != IntPtr.Zero)
          {
            Marshal.FreeHGlobal(ptr_rate);
          }
        }
      }
      else
      {
        out_webcam_mode = new WebcamModeStruct[0];
      }
      return success;
    }

    public static bool drn_webcamd_capture_image(out Image out_image, int frame_width, int frame_height)
    {
      bool success = true;
      IntPtr ptr = IntPtr.Zero;
      // One byte per pixel: a 640 by 480 frame needs 307200 bytes. The width and height must match
      // the mode that drn_webcam_load opened.
      int ptr_size = frame_width * frame_height;
      // With a zero or negative size no native call is made, out_image is null, and the method
      // returns true.
      if (ptr_size > 0)
      {
        byte[] image_data = new byte[ptr_size];
        try
        {
          ptr = Marshal.AllocHGlobal(ptr_size);
          success = dr_webcamd_capture_image(ref ptr);

          // Copies the unmanaged bytes one at a time into image_data, which ImageFromData then
          // reads.
          for (int i = 0; i < ptr_size; i++)
          {
            if (i == 0)
            {
              image_data[0] = Marshal.ReadByte(ptr);
            }
            else
            {
              IntPtr address = new IntPtr(ptr.ToInt32() + (i));
              image_data[i] = Marshal.ReadByte(address);
            }
          }

          // The image is built whatever success holds, so the caller should check the return value
          // before using it.
          ImageFromData(ref image_data, frame_width, frame_height, out out_image);
        }
        finally
        {
          if (ptr != IntPtr.Zero)
          {
            Marshal.FreeHGlobal(ptr);
          }
        }
      }
      else
      {
        out_image = null;
      }
      return success;
    }

    /// <summary>
    /// Turns a row-major grayscale array into an image by setting R, G and B to the same byte for
    /// each pixel.
    /// </summary>
    private static void ImageFromData(ref byte[] image_data, int frame_width, int frame_height, out Image img)
    {
      Bitmap bitmap = new Bitmap(frame_width, frame_height);
      int x, y;
      byte pixel;
      for (x = 0; x < frame_width; x++)
      {
        for (y = 0; y < frame_height; y++)
        {
          // Row-major index: with width 640, pixel x=3, y=2 is byte 1283.
          pixel = image_data[(frame_width * y) + x];
          bitmap.SetPixel(x, y, Color.FromArgb(pixel, pixel, pixel));
        }
      }
      // Going through an HBITMAP gives a new Image that does not depend on bitmap, so bitmap can
      // be disposed; the GDI handle is then deleted.
      IntPtr bitmapHandle = bitmap.GetHbitmap();
      img = Image.FromHbitmap(bitmapHandle);
      DeleteObject(bitmapHandle);
      bitmap.Dispose();
    }

    /// <summary>
    /// The inverse of ImageFromData: scales the image to the given size and keeps only the red
    /// channel of each pixel.
    /// </summary>
    private static void DataFromImage(ref Image image, int frame_width, int frame_height, out byte[] image_data)
    {
      image_data = new byte[frame_width * frame_height];
      Bitmap bitmap = new Bitmap(image, frame_width, frame_height);
      for (int x = 0; x < frame_width; x++)
      {
        for (int y = 0; y < frame_height; y++)
        {
          // Only R is read, which keeps the full value for gray pixels that ImageFromData wrote
          // with R, G and B equal.
          image_data[(frame_width * y) + x] = bitmap.GetPixel(x, y).R;
        }
      }
      bitmap.Dispose();
    }

    /// <summary>
    /// The image is converted to grayscale bytes at the given size before detection; the faces come
    /// back as four parallel int arrays joined into Rectangles.
    /// </summary>
    public static bool drn_detect_faces(ref Image image, int image_width, int image_height, out Rectangle[] out_face_rect)
    {
      bool success;
      IntPtr face_X_ptr = IntPtr.Zero;
      IntPtr face_Y_ptr = IntPtr.Zero;
      IntPtr face_width_ptr = IntPtr.Zero;
      IntPtr face_height_ptr = IntPtr.Zero;
      // Each coordinate array gets 200 bytes, which holds 50 int32 values.
      face_X_ptr = Marshal.AllocHGlobal(200);
      face_Y_ptr = Marshal.AllocHGlobal(200);
      face_width_ptr = Marshal.AllocHGlobal(200);
      face_height_ptr = Marshal.AllocHGlobal(200);
      int face_count;
      byte[] image_data;
      // Conversion and detection run before the try block, so only the reading of results is
      // covered by the finally frees.
      DataFromImage(ref image, image_width, image_height, out image_data);
      success = dr_detect_faces(image_data, image_width, image_height,
          ref face_X_ptr, ref face_Y_ptr, ref face_width_ptr, ref face_height_ptr,
          out face_count);

      try
      {
        // face_count sizes the result array, so zero faces give an empty array; the count is used
        // whether or not detection reported success.
        out_face_rect = new Rectangle[face_count];
        for (int i = 0; i < face_count; i++)
        {
          if (i == 0)
          {
            out_face_rect[0].X = Marshal.ReadInt32(face_X_ptr);
            out_face_rect[0].Y = Marshal.ReadInt32(face_Y_ptr);
            out_face_rect[0].Width = Marshal.ReadInt32(face_width_ptr);
            out_face_rect[0].Height = Marshal.ReadInt32(face_height_ptr);
          }
          else
          {
            // Entry i of each parallel array is at byte offset i times 4, so face 3 reads X at
            // offset 12.
            IntPtr xAddress = new IntPtr(face_X_ptr.ToInt32() + (i * 4));
            out_face_rect[i].X = Marshal.ReadInt32(xAddress);
            IntPtr yAddress = new IntPtr(face_Y_ptr.ToInt32() + (i * 4));
            out_face_rect[i].Y = Marshal.ReadInt32(yAddress);
            IntPtr widthAddress = new IntPtr(face_width_ptr.ToInt32() + (i * 4));
            out_face_rect[i].Width = Marshal.ReadInt32(widthAddress);
            IntPtr heightAddress = new IntPtr(face_height_ptr.ToInt32() + (i * 4));
            out_face_rect[i].Height = Marshal.ReadInt32(heightAddress);
          }
        }
      }
      finally
      {
        if (face_X_ptr != IntPtr.Zero)
        {
          Marshal.FreeHGlobal(face_X_ptr);
        }
        if (face_Y_ptr != IntPtr.Zero)
        {
          Marshal.FreeHGlobal(face_Y_ptr);
        }
        if (face_width_ptr != IntPtr.Zero)
        {
          Marshal.FreeHGlobal(face_width_ptr);
        }
        if (face_height_ptr != IntPtr.Zero)
        {
          Marshal.FreeHGlobal(face_height_ptr);
        }
      }
      return success;
    }

    //use this method to teach faces
    public static bool drn_facemodel_update(ref Image image, int image_width, int image_height, Rectangle[] face_rects, string facemodel_name)
    {
      // Same 50-character limit as drn_facemodel_delete, so the same name reaches every call in
      // the loop.
      if (facemodel_name.Length > 50)
      {
        facemodel_name = facemodel_name.Substring(0, 50);
      }
      bool success = true;
      byte[] image_data;
      // The image is converted once and the same bytes are passed for every rectangle.
      DataFromImage(ref image, image_width, image_height, out image_data);
      // Rectangles are taught in order and the loop stops at the first failure, leaving earlier
      // ones applied. An empty array returns true without any native call.
      foreach (Rectangle face_rect in face_rects)
      {
        success = dr_facemodel_update(image_data, image_width, image_height,
          face_rect.X, face_rect.Y, face_rect.Width, face_rect.Height, facemodel_name);
        if (!success)
        {
          return success;
        }
      }
      return success;
    }

    //use this method to identify faces
    public static bool drn_identify_face(ref Image image, int image_width, int image_height, Rectangle face_rect, int accuracy, out string facemodel_name)
    {
      // 50 elements matches the SizeConst of the native identify declaration.
      char[] buffer = new char[50];
      // The name stays empty when identification fails.
      facemodel_name = "";
      bool success = true;
      byte[] image_data;
      DataFromImage(ref image, image_width, image_height, out image_data);

      success = dr_identify_face(image_data, image_width, image_height,
        face_rect.X, face_rect.Y, face_rect.Width, face_rect.Height, accuracy,
        buffer);
      if (success)
      {
        // Cuts the buffer at the first NUL and trims it, the same way drn_last_error reads its
        // message.
        facemodel_name = new string(buffer).Split('\0')[0].Trim();
      }
      return success;
    }

  }
}
