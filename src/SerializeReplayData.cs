/*
 * Stores replay frames as little-endian binary files under Application.persistentDataPath, one
 * file per name with a ".bin" suffix. The layout is a 32-bit frame count followed by six floats
 * per frame: position x, y, z, then rotation x, y, z. So 300 frames take 4 + 300 × 24 = 7204
 * bytes. SAVE_REPLAY and READ_REPLAY must keep this order in step.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class SerializeReplayData : MonoBehaviour
{

    public static void SAVE_REPLAY(string replayName, List<FrameData> frameData)
    {
        string dt_path = Path.Combine(Application.persistentDataPath, replayName + ".bin");

        try
        {
            // FileMode.Create replaces an existing replay of the same name.
            using (Stream stream = File.Open(dt_path, FileMode.Create))
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                // A null list is written as a zero-count file rather than failing.
                int count = frameData != null ? frameData.Count : 0;
                writer.Write(count);
                for (int fi = 0; fi < count; fi++)
                {
                    FrameData fd = frameData[fi];
                    writer.Write(fd.posX);
                    writer.Write(fd.posY);
                    writer.Write(fd.posZ);
                    writer.Write(fd.localRotX);
                    writer.Write(fd.localRotY);
                    writer.Write(fd.localRotZ);
                }
                Debug.Log("File Save");
            }
        }
        catch (IOException e)
        {
           // Only IOException is caught; other exceptions, such as access errors, reach the
           // caller.
           Debug.Log("Error Record "+ e.Message);
        }
    }

    public static List<FrameData> READ_REPLAY(string replayName)
    {
        List<FrameData> replayData = new List<FrameData>();
        string dt_path = Path.Combine(Application.persistentDataPath, replayName + ".bin");
        try
        {
            using (Stream stream = File.Open(dt_path, FileMode.Open))
            using (BinaryReader reader = new BinaryReader(stream))
            {
                // Frames go into a separate list so that a truncated file, which makes a read
                // throw, yields the empty list instead of a partial one.
                List<FrameData> readData = new List<FrameData>();
                int count = reader.ReadInt32();
                for (int fi = 0; fi < count; fi++)
                {
                    Vector3 pos = new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
                    Vector3 rot = new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
                    readData.Add(new FrameData(pos, rot));
                }
                return readData;
            }
        }
        catch
        {
            // Any failure, including a missing file or an EndOfStreamException, returns an empty
            // list.
            return replayData;
        }
    }
}
