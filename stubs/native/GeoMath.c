/*
 * Stand-in for GeoMath.dll, which cannot be had: the free-station resection that 014's
 * ResectionCalculator calls for the 3-parameter method (station position, height and orientation
 * from two or more known points).
 *  - Horizontal: a 2D Helmert fit by least squares of the measured polar observations (horizontal
 *    angle, horizontal distance) onto the known easting/northing, with the scale fixed at 1 unless
 *    CALC_Scale is set. Angles are azimuths, clockwise from north (sensor: from +y toward +x), so a
 *    point lies at E = E0 + d sin(hz + o), N = N0 + d cos(hz + o); o is the orientation.
 *  - Height (CALC_Height): the weighted mean of H - heightDiff - instrumentHeight + reflectorHeight,
 *    weighted 1/d (HW_Distance) or 1/d^2 (HW_SquareDistance); else the height is 0.
 *  - Position and orientation are always solved. Refraction, ppm corrections, the vertical angle and
 *    the slope distance are not read (the caller gives 0 or NaN).
 * Outputs: station (N, E, H); qmatrix: covariance of (N, E, H) [m^2]; orientation [rad, 0..2pi);
 * kappa: standard deviation of the orientation [rad] (the caller files it as sigma kappa);
 * sigmaOrientation: a-posteriori standard deviation of unit weight of the horizontal fit [m];
 * per point: residuals (angle, rad), residualsHeight (m), residualsDistance (m), each observed minus
 * adjusted, flag 1 when its test value exceeds t02 (> 0); orientationT02 / positionT02: the
 * transverse and the whole horizontal residual over the standard deviation of unit weight.
 */
#include <stdint.h>
#include <string.h>
#include <math.h>

enum { GMAT_RC_OK = 0, GMAT_SingularMatrix = 2, GMAT_IdenticalTiePoints = 4, GMAT_TooFewObservations = 12 };
enum { CALC_Position = 1, CALC_Orientation = 2, CALC_Scale = 4, CALC_Height = 8 };
enum { HW_Distance = 0, HW_SquareDistance = 1 };

typedef struct { double Northing, Easting, Height; } CoordDim3;
typedef struct { float Elem11, Elem12, Elem13, Elem22, Elem23, Elem33; } Qmatrix;
typedef struct { double Value; uint16_t Flag; } Residual;
typedef struct
{
    double HzAngle, VAngle, HzDistance, SlopeDistance, ReflectorHeight, HeightDiff,
        PpmHeightReduction, PpmProjection, RefractionCoeff, InstrumentHeight;
} MeasData;

#include "invert.h"

/* GMAT_RcT CalcFreeStationHelmert(out CoordDim3 station, ref Qmatrix qmatrix, ref double orientation,
 *   ref double kappa, Residual[] residuals, Residual[] residualsHeight, Residual[] residualsDistance,
 *   double[] orientationT02, double[] positionT02, ref double sigmaOrientation, MeasData[] measData,
 *   CoordDim3[] points, short numPoints, double t02, CalcFreeStationT flags, HeightWeightingMethodT method) */
int32_t CalcFreeStationHelmert(CoordDim3 *station, Qmatrix *qmatrix, double *orientation, double *kappa,
    Residual *residuals, Residual *residualsHeight, Residual *residualsDistance, double *orientationT02,
    double *positionT02, double *sigmaOrientation, const MeasData *meas, const CoordDim3 *points,
    int16_t numPoints, double t02, int32_t flags, int32_t heightWeighting)
{
    int n = numPoints;
    memset(station, 0, sizeof *station);
    if (n < 2)
        return GMAT_TooFewObservations;

    /* centroids of the local (sensor) and the known horizontal coordinates */
    double mx = 0, my = 0, me = 0, mn = 0;
    for (int i = 0; i < n; i++)
    {
        mx += meas[i].HzDistance * sin(meas[i].HzAngle) / n;
        my += meas[i].HzDistance * cos(meas[i].HzAngle) / n;
        me += points[i].Easting / n;
        mn += points[i].Northing / n;
    }
    double c = 0, s = 0, localSpread = 0, knownSpread = 0;
    for (int i = 0; i < n; i++)
    {
        double x = meas[i].HzDistance * sin(meas[i].HzAngle) - mx, y = meas[i].HzDistance * cos(meas[i].HzAngle) - my;
        double e = points[i].Easting - me, nn = points[i].Northing - mn;
        c += e * x + nn * y;
        s += e * y - nn * x;
        localSpread += x * x + y * y;
        knownSpread += e * e + nn * nn;
    }
    if (localSpread < 1e-12 || knownSpread < 1e-12)
        return GMAT_IdenticalTiePoints;

    double o = atan2(s, c);
    double scale = (flags & CALC_Scale) ? sqrt(c * c + s * s) / localSpread : 1.0;
    double co = cos(o), so = sin(o);
    double e0 = me - scale * (mx * co + my * so);
    double n0 = mn - scale * (-mx * so + my * co);

    /* height: weighted mean over the points */
    double h0 = 0, weights = 0;
    if (flags & CALC_Height)
    {
        for (int i = 0; i < n; i++)
        {
            double d = fmax(meas[i].HzDistance, 1e-3);
            double w = heightWeighting == HW_Distance ? 1.0 / d : 1.0 / (d * d);
            h0 += w * (points[i].Height - meas[i].HeightDiff - meas[i].InstrumentHeight + meas[i].ReflectorHeight);
            weights += w;
        }
        h0 /= weights;
    }

    /* residuals and the normal equations of (E0, N0, o[, scale]) */
    int u = (flags & CALC_Scale) ? 4 : 3;
    double normal[16] = { 0 }, cov[16];
    double sumSquares = 0, sumHeight = 0;
    for (int i = 0; i < n; i++)
    {
        double x = meas[i].HzDistance * sin(meas[i].HzAngle), y = meas[i].HzDistance * cos(meas[i].HzAngle);
        double qe = scale * (x * co + y * so), qn = scale * (-x * so + y * co);
        double re = points[i].Easting - (e0 + qe), rn = points[i].Northing - (n0 + qn);
        double t = meas[i].HzAngle + o, d = fmax(meas[i].HzDistance, 1e-3);
        residuals[i].Value = (re * cos(t) - rn * sin(t)) / d;
        residualsDistance[i].Value = re * sin(t) + rn * cos(t);
        residualsHeight[i].Value = (flags & CALC_Height)
            ? points[i].Height - meas[i].HeightDiff - meas[i].InstrumentHeight + meas[i].ReflectorHeight - h0 : 0.0;
        sumSquares += re * re + rn * rn;
        if (flags & CALC_Height)
        {
            double w = heightWeighting == HW_Distance ? 1.0 / d : 1.0 / (d * d);
            sumHeight += w * residualsHeight[i].Value * residualsHeight[i].Value;
        }
        double je[4] = { 1, 0, qn, scale > 0 ? qe / scale : 0 }, jn[4] = { 0, 1, -qe, scale > 0 ? qn / scale : 0 };
        for (int a = 0; a < u; a++)
            for (int b = 0; b < u; b++)
                normal[a * u + b] += je[a] * je[b] + jn[a] * jn[b];
    }
    if (!invert(normal, cov, u))
        return GMAT_SingularMatrix;
    double sigma0 = 2 * n > u ? sqrt(sumSquares / (2 * n - u)) : 0.0;
    double varHeight = (flags & CALC_Height) && n > 1 ? sumHeight / (n - 1) / weights : 0.0;

    for (int i = 0; i < n; i++)
    {
        double d = fmax(meas[i].HzDistance, 1e-3);
        double transverse = fabs(residuals[i].Value) * d;
        double whole = sqrt(transverse * transverse + residualsDistance[i].Value * residualsDistance[i].Value);
        orientationT02[i] = sigma0 > 0 ? transverse / sigma0 : 0.0;
        positionT02[i] = sigma0 > 0 ? whole / sigma0 : 0.0;
        residuals[i].Flag = t02 > 0 && orientationT02[i] > t02;
        residualsDistance[i].Flag = t02 > 0 && positionT02[i] > t02;
        residualsHeight[i].Flag = 0;
    }

    station->Easting = e0;
    station->Northing = n0;
    station->Height = h0;
    double s2 = sigma0 * sigma0;
    qmatrix->Elem11 = (float)(s2 * cov[1 * u + 1]);
    qmatrix->Elem12 = (float)(s2 * cov[1 * u + 0]);
    qmatrix->Elem13 = 0.0f;
    qmatrix->Elem22 = (float)(s2 * cov[0]);
    qmatrix->Elem23 = 0.0f;
    qmatrix->Elem33 = (float)varHeight;
    *orientation = o < 0 ? o + 2 * M_PI : o;
    *kappa = sigma0 * sqrt(cov[2 * u + 2]);
    *sigmaOrientation = sigma0;
    return GMAT_RC_OK;
}
