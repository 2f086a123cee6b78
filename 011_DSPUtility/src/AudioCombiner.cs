using System;

namespace DSPUtility
{
    /// <summary>
    /// This class allows for combining sets of arbitrarily long audio into 
    /// one large buffer.
    /// </summary>
    public class AudioCombiner
    {
        private float[] data = new float[0];

        public AudioCombiner()
        {

        }

        /// <summary>
        /// Add (mixes, not overwrites) audio to the specific location.
        /// The position is automatically resized (grown) as needed.
        /// 
        /// This method does not affect the source of the byte array.
        /// Additionally, to get the byte array back from the audio combiner,
        /// call GetBytes.
        /// </summary>
        /// <param name="offset">Offset in data of this combiner (DO NOT use position in source byte array).</param>
        public void Add(float[] audioData, int offset)
        {
            // Mixed length is offset + audioData.Length. A negative offset makes the index below
            // out of range.
            EnsureSize(audioData.Length + offset);

            for (int i = 0; i < audioData.Length; i++)
            {
                data[offset + i] += audioData[i];
            }
        }

        private void EnsureSize(int requiredSize)
        {
            if (data.Length < requiredSize)
            {
                float[] newData = new float[requiredSize];
                // BlockCopy counts bytes, hence the sizeof(float) factor. The new tail stays zero,
                // so adding into it works like writing.
                System.Buffer.BlockCopy(data, 0, newData, 0, data.Length * sizeof(float));
                data = newData;
            }
        }

        /// <summary>
        /// Get the combined audio
        /// </summary>
        /// <returns></returns>
        public float[] GetBytes()
        {
            // A copy is returned, so later Add calls do not change arrays already handed out.
            float[] resultCopy = new float[data.Length];
            Array.Copy(data, resultCopy, data.Length);
            return resultCopy;
        }
    }
}
