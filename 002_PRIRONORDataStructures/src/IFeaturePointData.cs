/*
 * Declares lookups by frame number for feature point data: existence, count, whole frame and
 * single point.
 */
using System;

namespace PRIRONOR.DataStructures
{
    interface IFeaturePointData
    {
        bool existsFrame(int Frame);
        int Count(int Frame);
        FeaturePointFrame GetFrame(int fnr);
        FeaturePoint P(int Frame, int Index);
    }
}
