/*
 * Keeps frame arrays keyed by sync frame number and stores them as one text line per array.
 */
using System.Collections.Generic;
using System.Collections;

namespace PRIRONOR.DataStructures
{
    public class clsFPFrameArrayContainer : SortedList
    {
        public clsFPFrameArrayContainer()
        {
        }

        public void Save(string filename)
        {
            System.IO.StreamWriter writer = new System.IO.StreamWriter(filename);

            foreach (clsFPFrameArray tempArray in this.Values)
                writer.WriteLine(tempArray.ToString());

            writer.Close();
        }

        /// <summary>
        /// Adds to whatever is already held without clearing it first, so a frame number already
        /// present, or repeated in the file, throws. The reader is closed in either case.
        /// </summary>
        public void Load(string filename)
        {
            System.IO.StreamReader reader = new System.IO.StreamReader(filename);

            string input = "";

            try
            {
                while ((input = reader.ReadLine()) != null)
                {
                    clsFPFrameArray array = new clsFPFrameArray(input);
                    this.Add(array.fid, array);
                }
            }
            finally
            {
                reader.Close();
            }
        }
    }
}
