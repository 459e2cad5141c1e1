/*
 * Stand-in for FitModule.dll, which cannot be had: it fits the centre of a scanned target
 * (020 TargetFitModule). Only the entry points 020 imports, each computed from its input:
 *  - FIT_FindTargetPolar: segments the target from the scan points and fits it by least squares:
 *    a sphere (free radius, or the diameter set by FIT_SetCustomSphereDiameter), a plane for the
 *    flat targets, centred where the edges of a black/white target's quadrants cross (where the
 *    points show no such target, no real contrast or no alternating quadrants around a cross, the
 *    fit fails with FIT_THRESHOLD_ERR or FIT_SPLIT_ERR), or a vertical cylinder. Outliers are
 *    trimmed (|residual| > max(3 rms, 2 mm)) and the fit repeated.
 *  - FIT_GetScanParamsPolar: the scan window around a guess that holds the target, with the
 *    guess's uncertainty, and the number of points for a 2 mm (cylinder 1.5 mm) spacing on it.
 *  - FIT_SetCustomSphereDiameter, FIT_SetMinimumConfidence, FIT_GetVersion.
 * Scan layout (014 TargetScanLineObserver): 20 bytes a point, float x, y, z [m] in the sensor
 * frame, float intensity, int32 flag (non-zero: invalid). Unfilled points are all zero.
 * Directions: x = r cos(el) sin(az), y = r cos(el) cos(az), z = r sin(el) (az from Y toward X).
 * Outputs of FIT_FindTargetPolar (read by 020 as TargetFit(center, normal, distance, orientation)):
 *   centerXyz  fitted target centre;
 *   center[0..2] unit normal of the target surface facing the scanner (sphere: from the centre
 *                toward the scanner; cylinder: horizontal, from the axis toward the scanner);
 *   center[3]  distance: of the plane from the scanner (flat), of the centre (sphere), of the axis
 *              (cylinder, horizontal);
 *   center[4]  azimuth of the normal [rad];
 *   fitError[0] rms of the residuals of the points kept [m]; fitError[1] confidence: the share of
 *   the target's points the fit keeps (0..1).
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <math.h>
#include "invert.h"

#define FIT_PARAM_ERR 70201
#define FIT_THRESHOLD_ERR 70202
#define FIT_MIN_POINTS_ERR 70203
#define FIT_SPLIT_ERR 70206
#define FIT_LOW_CONFIDENCE_ERR 70208
#define FIT_MALLOC_ERR 70251

#define IIST_TYPE_SPHERE 1
#define IIST_TYPE_HDS6100 2
#define IIST_TYPE_CUSTOM_SPHERE 16
#define IIST_TYPE_N345PAC 150
#define IIST_TYPE_CYLINDER 170
#define IIST_TYPE_HDS6100_6TH_GEN 181

/* The 6 in (0.1524 m) targets the simulator builds (005 RingTargetSimPointCloud) bound the size
 * of the built-in targets; a custom sphere has the diameter set for it. */
#define BUILT_IN_TARGET_SIZE 0.1524
#define MIN_TRIM_DISTANCE 0.002
#define MAX_TRIM_ROUNDS 10

typedef struct { float az0, el0, radial_distance0; } TargetFitParam;
typedef struct { float x, y, z; } TargetCenter;
typedef struct { int32_t num_az, num_el, quality; float delta_az, delta_el; } ScanParams;

typedef struct { double x, y, z, intensity; } ScanPoint;

static double customSphereDiameter = 0.0;
static double minimumConfidence = 0.0;

/* const char* FIT_GetVersion(ref int major, ref int minor): a static string, not to be freed. */
const char *FIT_GetVersion(int32_t *major, int32_t *minor)
{
    if (major)
        *major = 1;
    if (minor)
        *minor = 0;
    return "FitModule stand-in 1.0 (least-squares sphere, plane and cylinder fit)";
}

/* int FIT_SetCustomSphereDiameter(float diameter) [m] */
int32_t FIT_SetCustomSphereDiameter(float diameter)
{
    if (!(diameter > 0.0f) || !isfinite(diameter))
        return FIT_PARAM_ERR;
    customSphereDiameter = diameter;
    return 0;
}

/* int FIT_SetMinimumConfidence(float confidence): fits below it fail with FIT_LOW_CONFIDENCE_ERR. */
int32_t FIT_SetMinimumConfidence(float confidence)
{
    if (!(confidence >= 0.0f && confidence <= 1.0f))
        return FIT_PARAM_ERR;
    minimumConfidence = confidence;
    return 0;
}

static int known_type(int32_t fitType)
{
    return fitType == IIST_TYPE_SPHERE || fitType == IIST_TYPE_HDS6100 || fitType == IIST_TYPE_CUSTOM_SPHERE
        || fitType == IIST_TYPE_N345PAC || fitType == IIST_TYPE_CYLINDER || fitType == IIST_TYPE_HDS6100_6TH_GEN;
}

static int is_sphere(int32_t fitType)
{
    return fitType == IIST_TYPE_SPHERE || fitType == IIST_TYPE_CUSTOM_SPHERE;
}

static double target_size(int32_t fitType)
{
    if (fitType == IIST_TYPE_CUSTOM_SPHERE && customSphereDiameter > 0.0)
        return customSphereDiameter;
    return BUILT_IN_TARGET_SIZE;
}

/* int FIT_GetScanParamsPolar(type, targetScanType, ref TargetFitParam guess,
 *                            ref TargetFitParam range, out ScanParams scanParams)
 * guess: centre direction and distance; range: its uncertainty (+/- az, el [rad], distance [m]). */
int32_t FIT_GetScanParamsPolar(int32_t fitType, int32_t targetScanType, const TargetFitParam *guess,
                               const TargetFitParam *range, ScanParams *scanParams)
{
    (void)targetScanType;
    if (scanParams)
        memset(scanParams, 0, sizeof *scanParams);
    if (!known_type(fitType) || guess == NULL || range == NULL || scanParams == NULL)
        return FIT_PARAM_ERR;

    double size = target_size(fitType);
    double distance = guess->radial_distance0 > 0.0f ? guess->radial_distance0 : 10.0;
    double nearest = fmax(distance - fabs(range->radial_distance0), size);
    double halfAngle = atan(0.5 * size / nearest);
    double spacing = fitType == IIST_TYPE_CYLINDER ? 0.0015 : 0.002;
    double angleStep = spacing / distance;
    double cosEl = fabs(cos(guess->el0));

    double deltaEl = 2.0 * (halfAngle + fabs(range->el0));
    double deltaAz = cosEl > sin(halfAngle + fabs(range->el0))
        ? 2.0 * (asin(fmin(1.0, sin(halfAngle) / cosEl)) + fabs(range->az0))
        : 2.0 * M_PI;
    if (deltaAz > 2.0 * M_PI)
        deltaAz = 2.0 * M_PI;

    scanParams->delta_az = (float)deltaAz;
    scanParams->delta_el = (float)deltaEl;
    scanParams->num_el = (int32_t)ceil(deltaEl / angleStep) + 1;
    scanParams->num_az = (int32_t)ceil(deltaAz * fmax(cosEl, angleStep) / angleStep) + 1;
    scanParams->quality = 0;
    return 0;
}

/* ---- small linear algebra ---- */

/* Solves the n x n system a x = b (n <= 4; a overwritten, b replaced by x); returns 0 when singular. */
static int solve(double *a, double *b, int n)
{
    double inv[16], x[4] = { 0 };
    if (!invert(a, inv, n))
        return 0;
    for (int r = 0; r < n; r++)
        for (int c = 0; c < n; c++)
            x[r] += inv[r * n + c] * b[c];
    memcpy(b, x, sizeof(double) * n);
    return 1;
}

/* Eigenvector of the smallest eigenvalue of a symmetric 3x3 matrix (Jacobi rotations). */
static void smallest_eigenvector(double m[3][3], double v[3])
{
    double a[3][3], e[3][3] = { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } };
    memcpy(a, m, sizeof a);
    for (int sweep = 0; sweep < 50; sweep++)
    {
        double off = fabs(a[0][1]) + fabs(a[0][2]) + fabs(a[1][2]);
        if (off < 1e-18)
            break;
        for (int p = 0; p < 2; p++)
        {
            for (int q = p + 1; q < 3; q++)
            {
                if (fabs(a[p][q]) < 1e-300)
                    continue;
                double theta = (a[q][q] - a[p][p]) / (2.0 * a[p][q]);
                double t = (theta >= 0 ? 1.0 : -1.0) / (fabs(theta) + sqrt(theta * theta + 1.0));
                double c = 1.0 / sqrt(t * t + 1.0), s = t * c;
                for (int k = 0; k < 3; k++)
                {
                    double akp = a[k][p], akq = a[k][q];
                    a[k][p] = c * akp - s * akq;
                    a[k][q] = s * akp + c * akq;
                }
                for (int k = 0; k < 3; k++)
                {
                    double apk = a[p][k], aqk = a[q][k];
                    a[p][k] = c * apk - s * aqk;
                    a[q][k] = s * apk + c * aqk;
                }
                for (int k = 0; k < 3; k++)
                {
                    double ekp = e[k][p], ekq = e[k][q];
                    e[k][p] = c * ekp - s * ekq;
                    e[k][q] = s * ekp + c * ekq;
                }
            }
        }
    }
    int best = 0;
    for (int i = 1; i < 3; i++)
        if (a[i][i] < a[best][best])
            best = i;
    for (int k = 0; k < 3; k++)
        v[k] = e[k][best];
}

/* ---- models: each fits the points flagged in use and gives residuals ---- */

typedef struct
{
    double center[3];
    double normal[3];
    double radius;
} Model;

/* Sphere: algebraic fit, then Gauss-Newton on the distances |p - c| - R (R fixed if given). */
static int fit_sphere(const ScanPoint *p, const unsigned char *use, int n, double fixedRadius, Model *m)
{
    double a[16] = { 0 }, b[4] = { 0 };
    int count = 0;
    for (int i = 0; i < n; i++)
    {
        if (!use[i])
            continue;
        double row[4] = { p[i].x, p[i].y, p[i].z, 1.0 };
        double rhs = -(p[i].x * p[i].x + p[i].y * p[i].y + p[i].z * p[i].z);
        for (int r = 0; r < 4; r++)
        {
            for (int c = 0; c < 4; c++)
                a[r * 4 + c] += row[r] * row[c];
            b[r] += row[r] * rhs;
        }
        count++;
    }
    if (count < (fixedRadius > 0 ? 3 : 4) || !solve(a, b, 4))
        return 0;
    double c[3] = { -0.5 * b[0], -0.5 * b[1], -0.5 * b[2] };
    double r2 = c[0] * c[0] + c[1] * c[1] + c[2] * c[2] - b[3];
    double radius = fixedRadius > 0 ? fixedRadius : (r2 > 0 ? sqrt(r2) : 0.0);
    int unknowns = fixedRadius > 0 ? 3 : 4;

    for (int iter = 0; iter < 50; iter++)
    {
        double jtj[16] = { 0 }, jtr[4] = { 0 };
        for (int i = 0; i < n; i++)
        {
            if (!use[i])
                continue;
            double d[3] = { p[i].x - c[0], p[i].y - c[1], p[i].z - c[2] };
            double len = sqrt(d[0] * d[0] + d[1] * d[1] + d[2] * d[2]);
            if (len < 1e-12)
                continue;
            double j[4] = { -d[0] / len, -d[1] / len, -d[2] / len, -1.0 };
            double res = len - radius;
            for (int r = 0; r < unknowns; r++)
            {
                for (int k = 0; k < unknowns; k++)
                    jtj[r * unknowns + k] += j[r] * j[k];
                jtr[r] -= j[r] * res;
            }
        }
        if (!solve(jtj, jtr, unknowns))
            return 0;
        c[0] += jtr[0];
        c[1] += jtr[1];
        c[2] += jtr[2];
        if (unknowns == 4)
            radius += jtr[3];
        double step = fabs(jtr[0]) + fabs(jtr[1]) + fabs(jtr[2]) + (unknowns == 4 ? fabs(jtr[3]) : 0.0);
        if (step < 1e-10)
            break;
    }
    double len = sqrt(c[0] * c[0] + c[1] * c[1] + c[2] * c[2]);
    if (!(len > 0) || !isfinite(len))
        return 0;
    memcpy(m->center, c, sizeof c);
    m->radius = radius;
    for (int k = 0; k < 3; k++)
        m->normal[k] = -c[k] / len;
    return 1;
}

static double weight_threshold(const ScanPoint *p, const unsigned char *use, int n)
{
    /* median intensity of the points in use: brighter points weigh by how much brighter they are */
    double *values = malloc(sizeof(double) * (n > 0 ? n : 1));
    int count = 0;
    if (!values)
        return 0.0;
    for (int i = 0; i < n; i++)
        if (use[i])
            values[count++] = p[i].intensity;
    for (int i = 1; i < count; i++)
    {
        double v = values[i];
        int j = i - 1;
        while (j >= 0 && values[j] > v)
        {
            values[j + 1] = values[j];
            j--;
        }
        values[j + 1] = v;
    }
    double median = count > 0 ? values[count / 2] : 0.0;
    free(values);
    return median;
}

/* Share of the points whose class (bright or dark) agrees with quadrants crossing at (cu, cv) of the
 * plane, their edges turned by angle, bright where both rotated coordinates have the same sign. */
static double cross_agreement(const double *u, const double *v, const unsigned char *bright, int count, int stride,
                              double cu, double cv, double angle)
{
    double c = cos(angle), s = sin(angle);
    int agree = 0, total = 0;
    for (int i = 0; i < count; i += stride)
    {
        double du = u[i] - cu, dv = v[i] - cv;
        agree += ((du * c + dv * s) * (dv * c - du * s) > 0) == bright[i];
        total++;
    }
    return total > 0 ? (double)agree / total : 0.0;
}

static int compare_doubles(const void *a, const void *b)
{
    double x = *(const double *)a, y = *(const double *)b;
    return (x > y) - (x < y);
}

/* The crossing of a black/white target's quadrant edges in the plane (axes e1, e2 through mean):
 * a coarse search over the target's size on a subsample, then finer searches around the best.
 * Returns 0 with the crossing in result; FIT_THRESHOLD_ERR where dark and bright differ too little
 * (the brightest 5 % of the points not twice as bright as the darkest 5 %); FIT_SPLIT_ERR where no
 * cross explains 90 % of the points with all four quadrants around it, each holding 5 % of the
 * points and three quarters of them of its own shade (bright and dark alternating). */
static int fit_cross(const ScanPoint *p, const unsigned char *use, int n, const double mean[3], const double normal[3],
                     double result[3])
{
    double e1[3] = { normal[1], -normal[0], 0.0 };
    double len = sqrt(e1[0] * e1[0] + e1[1] * e1[1]);
    if (len < 1e-9)
    {
        e1[0] = 1.0;
        len = 1.0;
    }
    e1[0] /= len;
    e1[1] /= len;
    double e2[3] = { normal[1] * e1[2] - normal[2] * e1[1], normal[2] * e1[0] - normal[0] * e1[2], normal[0] * e1[1] - normal[1] * e1[0] };
    double *u = malloc(sizeof(double) * (n > 0 ? n : 1)), *v = malloc(sizeof(double) * (n > 0 ? n : 1));
    unsigned char *bright = malloc(n > 0 ? (size_t)n : 1);
    int count = 0, found = FIT_MALLOC_ERR;
    if (!u || !v || !bright)
        goto done;
    for (int i = 0; i < n; i++)
        if (use[i])
            u[count++] = p[i].intensity;
    qsort(u, count, sizeof(double), compare_doubles);
    double lo = u[count / 20], hi = u[count - 1 - count / 20];
    found = FIT_THRESHOLD_ERR;
    if (!(hi > 2.0 * lo && hi > 0.0))
        goto done;
    count = 0;
    for (int i = 0; i < n; i++)
    {
        if (!use[i])
            continue;
        double d[3] = { p[i].x - mean[0], p[i].y - mean[1], p[i].z - mean[2] };
        u[count] = d[0] * e1[0] + d[1] * e1[1] + d[2] * e1[2];
        v[count] = d[0] * e2[0] + d[1] * e2[1] + d[2] * e2[2];
        bright[count] = p[i].intensity > 0.5 * (lo + hi);
        count++;
    }
    double best = -1.0, bu = 0.0, bv = 0.0, ba = 0.0;
    int stride = count > 2000 ? count / 2000 : 1;
    for (int a = 0; a < 36; a++)
        for (int iu = -10; iu <= 10; iu++)
            for (int iv = -10; iv <= 10; iv++)
            {
                double cu = iu * BUILT_IN_TARGET_SIZE / 10, cv = iv * BUILT_IN_TARGET_SIZE / 10, angle = a * M_PI / 36;
                double score = cross_agreement(u, v, bright, count, stride, cu, cv, angle);
                if (score > best)
                {
                    best = score;
                    bu = cu;
                    bv = cv;
                    ba = angle;
                }
            }
    double step = BUILT_IN_TARGET_SIZE / 10, angleStep = M_PI / 36;
    while (step > 0.0002)
    {
        step *= 0.5;
        angleStep *= 0.5;
        double cu0 = bu, cv0 = bv, a0 = ba;
        best = -1.0;
        for (int a = -2; a <= 2; a++)
            for (int iu = -2; iu <= 2; iu++)
                for (int iv = -2; iv <= 2; iv++)
                {
                    double score = cross_agreement(u, v, bright, count, 1, cu0 + iu * step, cv0 + iv * step, a0 + a * angleStep);
                    if (score > best)
                    {
                        best = score;
                        bu = cu0 + iu * step;
                        bv = cv0 + iv * step;
                        ba = a0 + a * angleStep;
                    }
                }
    }
    int inQuadrant[4] = { 0 }, ownShade[4] = { 0 };
    double c = cos(ba), s = sin(ba);
    for (int i = 0; i < count; i++)
    {
        double du = u[i] - bu, dv = v[i] - bv;
        double a = du * c + dv * s, b = dv * c - du * s;
        int q = (a > 0) + 2 * (b > 0);
        inQuadrant[q]++;
        ownShade[q] += (a * b > 0) == bright[i];
    }
    found = best >= 0.9 ? 0 : FIT_SPLIT_ERR;
    for (int q = 0; q < 4; q++)
        if (inQuadrant[q] < count / 20 || ownShade[q] < 0.75 * inQuadrant[q])
            found = FIT_SPLIT_ERR;
    if (found == 0)
        for (int k = 0; k < 3; k++)
            result[k] = mean[k] + bu * e1[k] + bv * e2[k];
done:
    free(u);
    free(v);
    free(bright);
    return found;
}

/* Plane through the points (least squares, normal toward the scanner); the centre is the crossing
 * of the quadrant edges. Returns 0, or why no black/white target was found. */
static int fit_plane(const ScanPoint *p, const unsigned char *use, int n, Model *m)
{
    double mean[3] = { 0 }, cov[3][3] = { { 0 } };
    int count = 0;
    for (int i = 0; i < n; i++)
    {
        if (!use[i])
            continue;
        mean[0] += p[i].x;
        mean[1] += p[i].y;
        mean[2] += p[i].z;
        count++;
    }
    if (count < 3)
        return FIT_MIN_POINTS_ERR;
    for (int k = 0; k < 3; k++)
        mean[k] /= count;
    for (int i = 0; i < n; i++)
    {
        if (!use[i])
            continue;
        double d[3] = { p[i].x - mean[0], p[i].y - mean[1], p[i].z - mean[2] };
        for (int r = 0; r < 3; r++)
            for (int c = 0; c < 3; c++)
                cov[r][c] += d[r] * d[c];
    }
    double normal[3];
    smallest_eigenvector(cov, normal);
    if (normal[0] * mean[0] + normal[1] * mean[1] + normal[2] * mean[2] > 0)
        for (int k = 0; k < 3; k++)
            normal[k] = -normal[k];

    memcpy(m->normal, normal, sizeof normal);
    m->radius = 0.0;
    return fit_cross(p, use, n, mean, normal, m->center);
}

/* Vertical cylinder: circle through the points' horizontal positions (algebraic, then
 * Gauss-Newton); the centre height is the intensity-weighted mean height of its points. */
static int fit_cylinder(const ScanPoint *p, const unsigned char *use, int n, Model *m)
{
    double a[9] = { 0 }, b[3] = { 0 };
    int count = 0;
    for (int i = 0; i < n; i++)
    {
        if (!use[i])
            continue;
        double row[3] = { p[i].x, p[i].y, 1.0 };
        double rhs = -(p[i].x * p[i].x + p[i].y * p[i].y);
        for (int r = 0; r < 3; r++)
        {
            for (int c = 0; c < 3; c++)
                a[r * 3 + c] += row[r] * row[c];
            b[r] += row[r] * rhs;
        }
        count++;
    }
    if (count < 3 || !solve(a, b, 3))
        return 0;
    double cx = -0.5 * b[0], cy = -0.5 * b[1];
    double r2 = cx * cx + cy * cy - b[2];
    double radius = r2 > 0 ? sqrt(r2) : 0.0;
    for (int iter = 0; iter < 50; iter++)
    {
        double jtj[9] = { 0 }, jtr[3] = { 0 };
        for (int i = 0; i < n; i++)
        {
            if (!use[i])
                continue;
            double dx = p[i].x - cx, dy = p[i].y - cy;
            double len = sqrt(dx * dx + dy * dy);
            if (len < 1e-12)
                continue;
            double j[3] = { -dx / len, -dy / len, -1.0 };
            double res = len - radius;
            for (int r = 0; r < 3; r++)
            {
                for (int k = 0; k < 3; k++)
                    jtj[r * 3 + k] += j[r] * j[k];
                jtr[r] -= j[r] * res;
            }
        }
        if (!solve(jtj, jtr, 3))
            return 0;
        cx += jtr[0];
        cy += jtr[1];
        radius += jtr[2];
        if (fabs(jtr[0]) + fabs(jtr[1]) + fabs(jtr[2]) < 1e-10)
            break;
    }
    double threshold = weight_threshold(p, use, n);
    double sum = 0.0, z = 0.0, zMean = 0.0;
    for (int i = 0; i < n; i++)
    {
        if (!use[i])
            continue;
        zMean += p[i].z;
        if (p[i].intensity > threshold)
        {
            z += (p[i].intensity - threshold) * p[i].z;
            sum += p[i].intensity - threshold;
        }
    }
    double horizontal = sqrt(cx * cx + cy * cy);
    if (!(horizontal > 0) || !isfinite(horizontal))
        return 0;
    m->center[0] = cx;
    m->center[1] = cy;
    m->center[2] = sum > 0 ? z / sum : zMean / count;
    m->normal[0] = -cx / horizontal;
    m->normal[1] = -cy / horizontal;
    m->normal[2] = 0.0;
    m->radius = radius;
    return 1;
}

static double residual(int32_t fitType, const Model *m, const ScanPoint *q)
{
    double d[3] = { q->x - m->center[0], q->y - m->center[1], q->z - m->center[2] };
    if (is_sphere(fitType))
        return sqrt(d[0] * d[0] + d[1] * d[1] + d[2] * d[2]) - m->radius;
    if (fitType == IIST_TYPE_CYLINDER)
        return sqrt(d[0] * d[0] + d[1] * d[1]) - m->radius;
    return d[0] * m->normal[0] + d[1] * m->normal[1] + d[2] * m->normal[2];
}

/* Returns 0, or the error of the fit. */
static int fit_model(int32_t fitType, const ScanPoint *p, const unsigned char *use, int n, Model *m)
{
    if (is_sphere(fitType))
        return fit_sphere(p, use, n, fitType == IIST_TYPE_CUSTOM_SPHERE ? 0.5 * customSphereDiameter : 0.0, m) ? 0 : FIT_MIN_POINTS_ERR;
    if (fitType == IIST_TYPE_CYLINDER)
        return fit_cylinder(p, use, n, m) ? 0 : FIT_MIN_POINTS_ERR;
    return fit_plane(p, use, n, m);
}

/* int FIT_FindTargetPolar(type, targetScanType, byte[] scan, int numberOfPoints,
 *                         ref TargetFitParam guess (or IntPtr.Zero), out TargetCenter centerXyz,
 *                         float[5] center, float[2] fitError) */
int32_t FIT_FindTargetPolar(int32_t fitType, int32_t targetScanType, const uint8_t *scan, int32_t numberOfPoints,
                            const TargetFitParam *guess, TargetCenter *centerXyz, float *center, float *fitError)
{
    (void)targetScanType;
    if (centerXyz)
        memset(centerXyz, 0, sizeof *centerXyz);
    if (center)
        memset(center, 0, 5 * sizeof(float));
    if (fitError)
        memset(fitError, 0, 2 * sizeof(float));
    if (!known_type(fitType) || scan == NULL || numberOfPoints <= 0 || centerXyz == NULL || center == NULL || fitError == NULL)
        return FIT_PARAM_ERR;
    if (fitType == IIST_TYPE_CUSTOM_SPHERE && !(customSphereDiameter > 0))
        return FIT_PARAM_ERR;

    ScanPoint *points = malloc(sizeof(ScanPoint) * numberOfPoints);
    unsigned char *use = malloc((size_t)numberOfPoints);
    double *ranges = malloc(sizeof(double) * numberOfPoints);
    int32_t result = 0;
    int n = 0;
    if (!points || !use || !ranges)
    {
        result = FIT_MALLOC_ERR;
        goto done;
    }

    /* valid points, read from the packed little-endian records */
    for (int i = 0; i < numberOfPoints; i++)
    {
        float v[4];
        int32_t flag;
        memcpy(v, scan + (size_t)i * 20, sizeof v);
        memcpy(&flag, scan + (size_t)i * 20 + 16, sizeof flag);
        if (flag != 0 || !isfinite(v[0]) || !isfinite(v[1]) || !isfinite(v[2]) || !isfinite(v[3]))
            continue;
        if (v[0] == 0.0f && v[1] == 0.0f && v[2] == 0.0f)
            continue;
        points[n].x = v[0];
        points[n].y = v[1];
        points[n].z = v[2];
        points[n].intensity = v[3];
        n++;
    }

    /* the target: with a guess, the points around its direction; then the nearest surface
     * (ranges up to the target's size beyond the nearest, taken at the 5th percentile) */
    double size = target_size(fitType);
    for (int i = 0; i < n; i++)
        use[i] = 1;
    if (guess != NULL && guess->radial_distance0 > 0.0f)
    {
        double g[3] = { cos(guess->el0) * sin(guess->az0), cos(guess->el0) * cos(guess->az0), sin(guess->el0) };
        double cone = cos(atan(size / guess->radial_distance0));
        int inside = 0;
        for (int i = 0; i < n; i++)
        {
            double r = sqrt(points[i].x * points[i].x + points[i].y * points[i].y + points[i].z * points[i].z);
            use[i] = (points[i].x * g[0] + points[i].y * g[1] + points[i].z * g[2]) / r >= cone;
            inside += use[i];
        }
        if (inside < 10)
            for (int i = 0; i < n; i++)
                use[i] = 1;
    }
    int count = 0;
    for (int i = 0; i < n; i++)
        if (use[i])
            ranges[count++] = sqrt(points[i].x * points[i].x + points[i].y * points[i].y + points[i].z * points[i].z);
    if (count < 5)
    {
        result = FIT_MIN_POINTS_ERR;
        goto done;
    }
    qsort(ranges, count, sizeof(double), compare_doubles);
    double farthest = ranges[count / 20] + size;
    int segmented = 0;
    for (int i = 0; i < n; i++)
    {
        if (!use[i])
            continue;
        double r = sqrt(points[i].x * points[i].x + points[i].y * points[i].y + points[i].z * points[i].z);
        use[i] = r <= farthest;
        segmented += use[i];
    }

    /* fit, trim the outliers, fit again until the kept set stays */
    Model model;
    double rms = 0.0;
    int kept = segmented;
    for (int round = 0; round < MAX_TRIM_ROUNDS; round++)
    {
        if ((result = fit_model(fitType, points, use, n, &model)) != 0)
            goto done;
        double sum = 0.0;
        int inUse = 0;
        for (int i = 0; i < n; i++)
        {
            if (!use[i])
                continue;
            double r = residual(fitType, &model, &points[i]);
            sum += r * r;
            inUse++;
        }
        rms = sqrt(sum / inUse);
        double limit = fmax(3.0 * rms, MIN_TRIM_DISTANCE);
        int changed = 0;
        kept = 0;
        for (int i = 0; i < n; i++)
        {
            if (!use[i])
                continue;
            if (fabs(residual(fitType, &model, &points[i])) > limit)
            {
                use[i] = 0;
                changed = 1;
            }
            else
            {
                kept++;
            }
        }
        if (!changed || kept < 5)
            break;
    }
    if (kept < 5)
    {
        result = FIT_MIN_POINTS_ERR;
        goto done;
    }
    if ((result = fit_model(fitType, points, use, n, &model)) != 0)
        goto done;
    double sum = 0.0;
    for (int i = 0; i < n; i++)
        if (use[i])
        {
            double r = residual(fitType, &model, &points[i]);
            sum += r * r;
        }
    rms = sqrt(sum / kept);
    double confidence = (double)kept / segmented;

    centerXyz->x = (float)model.center[0];
    centerXyz->y = (float)model.center[1];
    centerXyz->z = (float)model.center[2];
    center[0] = (float)model.normal[0];
    center[1] = (float)model.normal[1];
    center[2] = (float)model.normal[2];
    if (is_sphere(fitType))
        center[3] = (float)sqrt(model.center[0] * model.center[0] + model.center[1] * model.center[1] + model.center[2] * model.center[2]);
    else if (fitType == IIST_TYPE_CYLINDER)
        center[3] = (float)sqrt(model.center[0] * model.center[0] + model.center[1] * model.center[1]);
    else
        center[3] = (float)fabs(model.center[0] * model.normal[0] + model.center[1] * model.normal[1] + model.center[2] * model.normal[2]);
    center[4] = (float)atan2(model.normal[0], model.normal[1]);
    fitError[0] = (float)rms;
    fitError[1] = (float)confidence;
    if (confidence < minimumConfidence)
        result = FIT_LOW_CONFIDENCE_ERR;

done:
    free(points);
    free(use);
    free(ranges);
    return result;
}
