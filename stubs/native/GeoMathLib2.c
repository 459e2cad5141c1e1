/*
 * Stand-in for GeoMathLib2.dll, which cannot be had: the 6-parameter 3D Helmert transformation
 * (rotation and translation, no scale) that 014's ResectionCalculator calls for the 6-parameter
 * resection. It fits known = R * measured + shift by least squares over all pairs (the closed form
 * of Horn: the rotation is the unit quaternion of the largest eigenvalue of a 4x4 symmetric matrix).
 * Pairs: known (OrgX, OrgY, OrgZ) = easting, northing, height; measured (MeasuredX/Y/Z) in the
 * sensor frame. HeightInclOffset is not read: the caller leaves it unset.
 * The rotation is split as 028's Setup turns sensor into project coordinates: omega about east (x),
 * then phi about north (y), then kappa clockwise about the vertical (z), i.e.
 * R = Rz(-kappa) * Ry(phi) * Rx(omega); of the two splits the one with |omega| <= pi/2 is returned
 * (an instrument upside down gets phi near pi). Kappa in [0, 2pi).
 * Shift: the sensor origin (station) in the known frame. Sigmas: from the residuals (3n - 6 degrees
 * of freedom) and the normal equations of the linearised fit; the angle sigmas are those of small
 * rotations about east, north and the vertical.
 * Returns FALSE (and a zeroed result) with fewer than 3 pairs or when the points lie on a line.
 */
#include <stdint.h>
#include <string.h>
#include <math.h>

typedef struct
{
    double OrgX, OrgY, OrgZ, HeightInclOffset, MeasuredX, MeasuredY, MeasuredZ;
} Helmert3dParam;

typedef struct
{
    double ShiftX, ShiftY, ShiftZ, Omega, Phi, Kappa;
    double SigmaEasting, SigmaNorthing, SigmaHeight, SigmaOmega, SigmaPhi, SigmaKappa;
} Helmert3dResult;

/* Eigenvalues (d) and eigenvectors (columns of v) of the symmetric 4x4 matrix a (overwritten),
 * by cyclic Jacobi rotations. */
static void jacobi4(double a[4][4], double d[4], double v[4][4])
{
    for (int i = 0; i < 4; i++)
        for (int j = 0; j < 4; j++)
            v[i][j] = i == j;
    for (int sweep = 0; sweep < 50; sweep++)
    {
        double off = 0;
        for (int p = 0; p < 4; p++)
            for (int q = p + 1; q < 4; q++)
                off += a[p][q] * a[p][q];
        if (off < 1e-30)
            break;
        for (int p = 0; p < 4; p++)
            for (int q = p + 1; q < 4; q++)
            {
                if (fabs(a[p][q]) < 1e-300)
                    continue;
                double theta = (a[q][q] - a[p][p]) / (2 * a[p][q]);
                double t = (theta >= 0 ? 1.0 : -1.0) / (fabs(theta) + sqrt(theta * theta + 1));
                double c = 1 / sqrt(t * t + 1), s = t * c;
                for (int k = 0; k < 4; k++)
                {
                    double akp = a[k][p], akq = a[k][q];
                    a[k][p] = c * akp - s * akq;
                    a[k][q] = s * akp + c * akq;
                }
                for (int k = 0; k < 4; k++)
                {
                    double apk = a[p][k], aqk = a[q][k];
                    a[p][k] = c * apk - s * aqk;
                    a[q][k] = s * apk + c * aqk;
                }
                for (int k = 0; k < 4; k++)
                {
                    double vkp = v[k][p], vkq = v[k][q];
                    v[k][p] = c * vkp - s * vkq;
                    v[k][q] = s * vkp + c * vkq;
                }
            }
    }
    for (int i = 0; i < 4; i++)
        d[i] = a[i][i];
}

#include "invert.h"

static double wrap(double angle)
{
    return atan2(sin(angle), cos(angle));
}

/* bool CalculateHelmert3d(Helmert3dParam[] parameters, int count, out Helmert3dResult result);
 * the default bool marshalling is the 4-byte Win32 BOOL. */
int32_t CalculateHelmert3d(const Helmert3dParam *params, int32_t count, Helmert3dResult *result)
{
    memset(result, 0, sizeof *result);
    if (count < 3)
        return 0;

    double cm[3] = { 0 }, co[3] = { 0 };
    for (int i = 0; i < count; i++)
    {
        cm[0] += params[i].MeasuredX / count; cm[1] += params[i].MeasuredY / count; cm[2] += params[i].MeasuredZ / count;
        co[0] += params[i].OrgX / count; co[1] += params[i].OrgY / count; co[2] += params[i].OrgZ / count;
    }

    /* s[a][b] = sum of measured_a * known_b, both centred */
    double s[3][3] = { { 0 } };
    for (int i = 0; i < count; i++)
    {
        double m[3] = { params[i].MeasuredX - cm[0], params[i].MeasuredY - cm[1], params[i].MeasuredZ - cm[2] };
        double k[3] = { params[i].OrgX - co[0], params[i].OrgY - co[1], params[i].OrgZ - co[2] };
        for (int a = 0; a < 3; a++)
            for (int b = 0; b < 3; b++)
                s[a][b] += m[a] * k[b];
    }
    double h[4][4] = {
        { s[0][0] + s[1][1] + s[2][2], s[1][2] - s[2][1], s[2][0] - s[0][2], s[0][1] - s[1][0] },
        { s[1][2] - s[2][1], s[0][0] - s[1][1] - s[2][2], s[0][1] + s[1][0], s[2][0] + s[0][2] },
        { s[2][0] - s[0][2], s[0][1] + s[1][0], -s[0][0] + s[1][1] - s[2][2], s[1][2] + s[2][1] },
        { s[0][1] - s[1][0], s[2][0] + s[0][2], s[1][2] + s[2][1], -s[0][0] - s[1][1] + s[2][2] } };
    double d[4], v[4][4];
    jacobi4(h, d, v);
    int best = 0, second = -1;
    for (int i = 1; i < 4; i++)
        if (d[i] > d[best])
            best = i;
    for (int i = 0; i < 4; i++)
        if (i != best && (second < 0 || d[i] > d[second]))
            second = i;
    /* points on a line leave the rotation about that line open: the two largest eigenvalues meet */
    if (d[best] - d[second] <= 1e-9 * (fabs(d[best]) + 1e-300))
        return 0;

    double q0 = v[0][best], qx = v[1][best], qy = v[2][best], qz = v[3][best];
    double r[3][3] = {
        { q0 * q0 + qx * qx - qy * qy - qz * qz, 2 * (qx * qy - q0 * qz), 2 * (qx * qz + q0 * qy) },
        { 2 * (qy * qx + q0 * qz), q0 * q0 - qx * qx + qy * qy - qz * qz, 2 * (qy * qz - q0 * qx) },
        { 2 * (qz * qx - q0 * qy), 2 * (qz * qy + q0 * qx), q0 * q0 - qx * qx - qy * qy + qz * qz } };
    double shift[3];
    for (int a = 0; a < 3; a++)
        shift[a] = co[a] - (r[a][0] * cm[0] + r[a][1] * cm[1] + r[a][2] * cm[2]);

    /* R = Rz(-kappa) Ry(phi) Rx(omega): r[2][0] = -sin phi, r[2][1] = cos phi sin omega,
     * r[2][2] = cos phi cos omega, r[0][0] = cos kappa cos phi, r[1][0] = -sin kappa cos phi */
    double cphi = hypot(r[2][1], r[2][2]);
    double omega, phi = atan2(-r[2][0], cphi), kappa;
    if (cphi > 1e-12)
    {
        omega = atan2(r[2][1], r[2][2]);
        kappa = atan2(-r[1][0], r[0][0]);
    }
    else
    {
        omega = 0.0;
        kappa = atan2(r[0][1], r[1][1]);
    }
    if (fabs(omega) > M_PI / 2)
    {
        omega = wrap(omega + M_PI);
        phi = wrap(M_PI - phi);
        kappa = kappa + M_PI;
    }
    kappa = fmod(kappa + 4 * M_PI, 2 * M_PI);

    /* residuals and the normal equations of (small rotations about x, y, z; shift) */
    double normal[36] = { 0 }, cov[36], sumSquares = 0;
    for (int i = 0; i < count; i++)
    {
        double m[3] = { params[i].MeasuredX, params[i].MeasuredY, params[i].MeasuredZ };
        double p[3], k[3] = { params[i].OrgX, params[i].OrgY, params[i].OrgZ };
        for (int a = 0; a < 3; a++)
        {
            p[a] = r[a][0] * m[0] + r[a][1] * m[1] + r[a][2] * m[2];
            double res = k[a] - (p[a] + shift[a]);
            sumSquares += res * res;
        }
        double j[3][6] = {
            { 0, p[2], -p[1], 1, 0, 0 },
            { -p[2], 0, p[0], 0, 1, 0 },
            { p[1], -p[0], 0, 0, 0, 1 } };
        for (int a = 0; a < 6; a++)
            for (int b = 0; b < 6; b++)
                normal[a * 6 + b] += j[0][a] * j[0][b] + j[1][a] * j[1][b] + j[2][a] * j[2][b];
    }
    if (!invert(normal, cov, 6))
        return 0;
    double s2 = count > 2 ? sumSquares / (3 * count - 6) : 0.0;

    result->ShiftX = shift[0];
    result->ShiftY = shift[1];
    result->ShiftZ = shift[2];
    result->Omega = omega;
    result->Phi = phi;
    result->Kappa = kappa;
    result->SigmaOmega = sqrt(s2 * cov[0 * 6 + 0]);
    result->SigmaPhi = sqrt(s2 * cov[1 * 6 + 1]);
    result->SigmaKappa = sqrt(s2 * cov[2 * 6 + 2]);
    result->SigmaEasting = sqrt(s2 * cov[3 * 6 + 3]);
    result->SigmaNorthing = sqrt(s2 * cov[4 * 6 + 4]);
    result->SigmaHeight = sqrt(s2 * cov[5 * 6 + 5]);
    return 1;
}
