/*
 * Stand-in for ImgModule.dll, which cannot be had: the camera image geometry of 009 ImagePositions
 * (which image directions cover a field of view) and 008 ImageFitter (targets in fisheye images of
 * the external camera and that camera's pose). Only the entry points those files import.
 *
 * Image lists (IMG_FindImageList, IMG_FindImageList290). The scanner's camera (009
 * KinematicsCorrectionParameters with 001 KinParams: focal length 14.5 mm, 2.2 um pixels, a
 * 1920 x 1920 image) sees a square of 2 atan(1920 * 2.2e-6 / 2 / 0.0145) = 0.2893 rad. Images are
 * taken in columns of fixed azimuth az in [0, pi), the elevation turning the full circle (el 0 the
 * horizon, pi/2 the zenith, 3 pi/2 the nadir), so the columns cover the sphere. The vertical field
 * left out is a cone around the nadir: the list for 270 degrees leaves out 90 degrees (nadir
 * +/- 45 degrees, the region 006 GeoAssembly refuses to scan), the 290 list 70 degrees. Columns
 * are spaced so that neighbouring images meet even at their corners on the horizon; images in a
 * column abut exactly (they turn about the mirror axis). numOverlaps > 0 takes that many more
 * images per step in both directions. The list runs column by column (az, then el, ascending);
 * R is 1 (unit directions). A fence (centre az/el, extents delta az/delta el, as 009 passes it)
 * selects the images of the full list whose circumscribed circle reaches the window, (az, el)
 * also read as (az + pi, pi - el). The list is returned in a buffer of this library that stays
 * valid until the next call on the same thread (009 copies it at once and frees nothing).
 *
 * External camera (IMG_ComputeError, IMG_FindPose, IMG_FindMatchesExtCam); layouts of 008:
 *  pose (ccamPose, initCamOri, ccamPoseOut): float[6], rotation vector rx, ry, rz [rad] and
 *    translation tx, ty, tz [m]: a point X_h of the camera head frame is X_c = R(r) X_h + t in
 *    the camera frame (z the optical axis).
 *  NativeCameraModel: Intrinsics = focal length f [px], principal point cx, cy [px];
 *    Distortion = k1..k4 of the equidistant fisheye model theta_d = theta (1 + k1 theta^2 + ...
 *    + k4 theta^8) and the skew alpha: u = f (x_d + alpha y_d) + cx, v = f y_d + cy.
 *  NativeTarget (one target seen in one fisheye image): Index target, Status image (kept as
 *    given); Camera that image's model; Rotation the rotation vector taking scanner-frame
 *    vectors into the camera head frame at that image; Matrix[0], Matrix[1] the target centre
 *    observed in the image [px]; Translation[0..2] the target centre in the scanner frame [m];
 *    Error (written by IMG_ComputeError) its reprojection error [px]; Score left as given.
 *  NativeFeature (one fisheye image for IMG_FindMatchesExtCam): Bounds the image (X, Y its
 *    origin, Width, Height, Pixels RGB rows); Calibration.Secondary the row-major 3x3 rotation
 *    taking scanner-frame vectors into the camera head frame at that image.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <math.h>

#define IMG_OK 0
#define IMG_PARAM_ERR 1
#define IMG_MALLOC_ERR 2
#define IMG_NO_CONVERGENCE_ERR 3

/* ---- structures as 008/009 declare them (sequential, C# default packing) ---- */

typedef struct { float Az, El, R; } ImagePoint;

typedef struct { uint8_t Red, Green, Blue; } RgbPixel;

typedef struct
{
    int32_t X, Y, Width, Height;
    RgbPixel *Pixels;
} NativeBounds;

typedef struct
{
    float Primary[28];
    float Secondary[9];
} NativeHeader;

typedef struct
{
    NativeBounds Bounds;
    NativeHeader Calibration;
    int32_t Flags;
} NativeFeature;

typedef struct
{
    int32_t Id, Count;
    float Intrinsics[3];
    float Distortion[5];
} NativeCameraModel;

typedef struct
{
    int32_t Index, Status;
    NativeCameraModel Camera;
    float Rotation[3];
    float Matrix[28];
    float Translation[4];
    float Error, Score;
} NativeTarget;

/* ---- version ---- */

/* const char* IMG_GetVersion(ref int major, ref int minor): a static string, not to be freed. */
const char *IMG_GetVersion(int32_t *majorVersion, int32_t *minorVersion)
{
    if (majorVersion)
        *majorVersion = 1;
    if (minorVersion)
        *minorVersion = 0;
    return "ImgModule stand-in 1.0 (image lists, fisheye reprojection and pose)";
}

/* ---- image lists ---- */

#define CAMERA_FOCAL_LENGTH 0.0145
#define CAMERA_PIXEL_SIZE 2.2e-6
#define CAMERA_PIXELS 1920.0

static __thread ImagePoint *listBuffer;
static __thread int listCapacity;

static double wrap_pi(double a)
{
    a = fmod(a, 2.0 * M_PI);
    if (a > M_PI)
        a -= 2.0 * M_PI;
    if (a < -M_PI)
        a += 2.0 * M_PI;
    return a;
}

/* Does the image centred at (az, el) reach the window? The image is bounded by a circle of the
 * half diagonal; in azimuth it spreads by asin(sin r / cos(latitude)). */
static int reaches(double az, double el, const ImagePoint *fence, double radius)
{
    double dAz = fabs(wrap_pi(az - fence[0].Az));
    double dEl = fabs(wrap_pi(el - fence[0].El));
    if (dEl > 0.5 * fence[1].El + radius)
        return 0;
    if (fence[1].Az >= 2.0 * M_PI)
        return 1;
    double latitude = fabs(asin(sin(el)));
    double spread = latitude + radius >= 0.5 * M_PI ? M_PI : asin(fmin(1.0, sin(radius) / cos(latitude + radius)));
    return dAz <= 0.5 * fence[1].Az + spread;
}

static int find_image_list(double verticalField, const ImagePoint *fence, int numOverlaps,
                           ImagePoint **imagePositions, int *numImages)
{
    if (imagePositions == NULL || numImages == NULL)
        return IMG_PARAM_ERR;
    *imagePositions = NULL;
    *numImages = 0;
    if (numOverlaps < 0)
        return IMG_PARAM_ERR;
    if (fence != NULL && (!(fence[1].Az > 0.0f) || !(fence[1].El > 0.0f) || !isfinite(fence[0].Az) || !isfinite(fence[0].El)))
        return IMG_PARAM_ERR;

    double t = 0.5 * CAMERA_PIXELS * CAMERA_PIXEL_SIZE / CAMERA_FOCAL_LENGTH;
    double field = 2.0 * atan(t);
    /* least distance of an image's side from its column's plane, reached at its corners */
    double columnHalfWidth = asin(t / sqrt(1.0 + 2.0 * t * t));
    double halfDiagonal = atan(t * sqrt(2.0));
    int steps = numOverlaps + 1;

    int columns = (int)ceil(M_PI / (2.0 * columnHalfWidth / steps));
    double azStep = M_PI / columns;
    /* The lowest images must reach the nadir cone also between the columns, where the image's
     * lower edge (a great circle through the mirror axis) climbs: start them deeper, at the
     * elevation whose edge still meets the cone half a column away. */
    double gapHalf = 0.5 * (2.0 * M_PI - verticalField);
    double coneLatitude = 0.5 * M_PI - gapHalf;
    double columnReach = asin(fmin(1.0, sin(0.5 * azStep) / cos(coneLatitude)));
    double startLatitude = atan(tan(coneLatitude) / cos(columnReach));
    double span = verticalField + 2.0 * (startLatitude - coneLatitude);
    double elStart = 1.5 * M_PI + 0.5 * (2.0 * M_PI - span); /* up from the nadir cone over the zenith */
    int rows = (int)ceil(span / (field / steps));
    double elStep = span / rows;

    int count = 0;
    if (listCapacity < columns * rows)
    {
        ImagePoint *grown = realloc(listBuffer, sizeof(ImagePoint) * columns * rows);
        if (!grown)
            return IMG_MALLOC_ERR;
        listBuffer = grown;
        listCapacity = columns * rows;
    }
    for (int c = 0; c < columns; c++)
    {
        double az = c * azStep;
        for (int r = 0; r < rows; r++)
        {
            double el = fmod(elStart + (r + 0.5) * elStep, 2.0 * M_PI);
            if (fence != NULL && !reaches(az, el, fence, halfDiagonal)
                && !reaches(az + M_PI, fmod(3.0 * M_PI - el, 2.0 * M_PI), fence, halfDiagonal))
                continue;
            listBuffer[count].Az = (float)az;
            listBuffer[count].El = (float)el;
            listBuffer[count].R = 1.0f;
            count++;
        }
    }
    /* sort each column by elevation so the list ascends in both */
    for (int start = 0; start < count;)
    {
        int end = start;
        while (end < count && listBuffer[end].Az == listBuffer[start].Az)
            end++;
        for (int i = start + 1; i < end; i++)
        {
            ImagePoint p = listBuffer[i];
            int j = i - 1;
            while (j >= start && listBuffer[j].El > p.El)
            {
                listBuffer[j + 1] = listBuffer[j];
                j--;
            }
            listBuffer[j + 1] = p;
        }
        start = end;
    }
    *imagePositions = listBuffer;
    *numImages = count;
    return IMG_OK;
}

/* int IMG_FindImageList(ImagePoint[] fence, int numOverlaps, out IntPtr imagePositions, out int numImages)
 * 270 degrees of vertical field. */
int32_t IMG_FindImageList(const ImagePoint *fence, int32_t numOverlaps, ImagePoint **imagePositions, int32_t *numImages)
{
    return find_image_list(270.0 * M_PI / 180.0, fence, numOverlaps, imagePositions, numImages);
}

/* int IMG_FindImageList290(ImagePoint[] fence, int numOverlaps, out IntPtr imagePositions, out int numImages)
 * 290 degrees of vertical field. */
int32_t IMG_FindImageList290(const ImagePoint *fence, int32_t numOverlaps, ImagePoint **imagePositions, int32_t *numImages)
{
    return find_image_list(290.0 * M_PI / 180.0, fence, numOverlaps, imagePositions, numImages);
}

/* ---- external camera geometry ---- */

/* Rotation matrix of a rotation vector (Rodrigues). */
static void rotation_matrix(const double r[3], double m[3][3])
{
    double angle = sqrt(r[0] * r[0] + r[1] * r[1] + r[2] * r[2]);
    if (angle < 1e-15)
    {
        double i[3][3] = { { 1, -r[2], r[1] }, { r[2], 1, -r[0] }, { -r[1], r[0], 1 } };
        memcpy(m, i, sizeof i);
        return;
    }
    double k[3] = { r[0] / angle, r[1] / angle, r[2] / angle };
    double c = cos(angle), s = sin(angle), v = 1.0 - c;
    m[0][0] = c + k[0] * k[0] * v;
    m[0][1] = k[0] * k[1] * v - k[2] * s;
    m[0][2] = k[0] * k[2] * v + k[1] * s;
    m[1][0] = k[1] * k[0] * v + k[2] * s;
    m[1][1] = c + k[1] * k[1] * v;
    m[1][2] = k[1] * k[2] * v - k[0] * s;
    m[2][0] = k[2] * k[0] * v - k[1] * s;
    m[2][1] = k[2] * k[1] * v + k[0] * s;
    m[2][2] = c + k[2] * k[2] * v;
}

static void rotate(double m[3][3], const double v[3], double out[3])
{
    for (int i = 0; i < 3; i++)
        out[i] = m[i][0] * v[0] + m[i][1] * v[1] + m[i][2] * v[2];
}

/* The target centre in the camera frame for a pose (6 values) and the image's head rotation. */
static void to_camera(const double pose[6], double head[3][3], const double scannerPoint[3], double out[3])
{
    double poseRotation[3][3], h[3];
    rotation_matrix(pose, poseRotation);
    rotate(head, scannerPoint, h);
    rotate(poseRotation, h, out);
    for (int i = 0; i < 3; i++)
        out[i] += pose[3 + i];
}

/* Fisheye projection; returns 0 behind the camera. */
static int project(const NativeCameraModel *cam, const double x[3], double *u, double *v)
{
    if (x[2] <= 0.0)
        return 0;
    double rho = sqrt(x[0] * x[0] + x[1] * x[1]);
    double theta = atan2(rho, x[2]);
    double t2 = theta * theta;
    const float *k = cam->Distortion;
    double thetaD = theta * (1.0 + t2 * (k[0] + t2 * (k[1] + t2 * (k[2] + t2 * k[3]))));
    double xd = rho > 1e-15 ? thetaD * x[0] / rho : 0.0;
    double yd = rho > 1e-15 ? thetaD * x[1] / rho : 0.0;
    *u = cam->Intrinsics[0] * (xd + k[4] * yd) + cam->Intrinsics[1];
    *v = cam->Intrinsics[0] * yd + cam->Intrinsics[2];
    return 1;
}

/* Unit ray of an image point (inverse of project; Newton on theta_d). */
static void unproject(const NativeCameraModel *cam, double u, double v, double ray[3])
{
    const float *k = cam->Distortion;
    double yd = (v - cam->Intrinsics[2]) / cam->Intrinsics[0];
    double xd = (u - cam->Intrinsics[1]) / cam->Intrinsics[0] - k[4] * yd;
    double thetaD = sqrt(xd * xd + yd * yd);
    double theta = thetaD;
    for (int i = 0; i < 20; i++)
    {
        double t2 = theta * theta;
        double f = theta * (1.0 + t2 * (k[0] + t2 * (k[1] + t2 * (k[2] + t2 * k[3])))) - thetaD;
        double df = 1.0 + t2 * (3.0 * k[0] + t2 * (5.0 * k[1] + t2 * (7.0 * k[2] + t2 * 9.0 * k[3])));
        if (fabs(df) < 1e-15)
            break;
        theta -= f / df;
    }
    double s = thetaD > 1e-15 ? sin(theta) / thetaD : 0.0;
    ray[0] = xd * s;
    ray[1] = yd * s;
    ray[2] = cos(theta);
}

static void target_data(const NativeTarget *target, double head[3][3], double point[3])
{
    double r[3] = { target->Rotation[0], target->Rotation[1], target->Rotation[2] };
    rotation_matrix(r, head);
    for (int i = 0; i < 3; i++)
        point[i] = target->Translation[i];
}

/* Pixel residuals (du, dv) of every observation; returns 0 when a target falls behind the camera. */
static int residuals(const double pose[6], const NativeTarget *targets, int n, double *res)
{
    for (int i = 0; i < n; i++)
    {
        double head[3][3], point[3], x[3], u, v;
        target_data(&targets[i], head, point);
        to_camera(pose, head, point, x);
        if (!project(&targets[i].Camera, x, &u, &v))
            return 0;
        res[2 * i] = u - targets[i].Matrix[0];
        res[2 * i + 1] = v - targets[i].Matrix[1];
    }
    return 1;
}

/* int IMG_ComputeError(float* ccamPose, NativeTarget* targets, int numStrings,
 *                      double* reProjectionError, double* poseError)
 * reProjectionError: rms pixel distance between the observed and the projected target centres;
 * poseError: rms angle [rad] between the observed rays and the rays to the targets; each
 * target's Error gets its own pixel distance. */
int32_t IMG_ComputeError(const float *ccamPose, NativeTarget *targets, int32_t numStrings,
                         double *reProjectionError, double *poseError)
{
    if (ccamPose == NULL || targets == NULL || numStrings <= 0 || reProjectionError == NULL || poseError == NULL)
        return IMG_PARAM_ERR;
    double pose[6];
    for (int i = 0; i < 6; i++)
        pose[i] = ccamPose[i];
    double pixelSum = 0.0, angleSum = 0.0;
    for (int i = 0; i < numStrings; i++)
    {
        double head[3][3], point[3], x[3], u, v, ray[3];
        target_data(&targets[i], head, point);
        to_camera(pose, head, point, x);
        double len = sqrt(x[0] * x[0] + x[1] * x[1] + x[2] * x[2]);
        unproject(&targets[i].Camera, targets[i].Matrix[0], targets[i].Matrix[1], ray);
        double c = len > 0 ? (ray[0] * x[0] + ray[1] * x[1] + ray[2] * x[2]) / len : -1.0;
        double angle = acos(fmax(-1.0, fmin(1.0, c)));
        double pixel;
        if (project(&targets[i].Camera, x, &u, &v))
            pixel = hypot(u - targets[i].Matrix[0], v - targets[i].Matrix[1]);
        else
            pixel = HUGE_VAL;
        targets[i].Error = (float)pixel;
        pixelSum += pixel * pixel;
        angleSum += angle * angle;
    }
    *reProjectionError = sqrt(pixelSum / numStrings);
    *poseError = sqrt(angleSum / numStrings);
    return IMG_OK;
}

/* Solves the 6x6 system a x = b by Gaussian elimination; returns 0 when singular. */
static int solve6(double a[6][6], double b[6])
{
    for (int col = 0; col < 6; col++)
    {
        int pivot = col;
        for (int r = col + 1; r < 6; r++)
            if (fabs(a[r][col]) > fabs(a[pivot][col]))
                pivot = r;
        if (fabs(a[pivot][col]) < 1e-300)
            return 0;
        for (int c = 0; c < 6; c++)
        {
            double t = a[col][c];
            a[col][c] = a[pivot][c];
            a[pivot][c] = t;
        }
        double t = b[col];
        b[col] = b[pivot];
        b[pivot] = t;
        for (int r = col + 1; r < 6; r++)
        {
            double f = a[r][col] / a[col][col];
            for (int c = col; c < 6; c++)
                a[r][c] -= f * a[col][c];
            b[r] -= f * b[col];
        }
    }
    for (int r = 5; r >= 0; r--)
    {
        double s = b[r];
        for (int c = r + 1; c < 6; c++)
            s -= a[r][c] * b[c];
        b[r] = s / a[r][r];
    }
    return 1;
}

static double sum_of_squares(const double *res, int m)
{
    double s = 0.0;
    for (int i = 0; i < m; i++)
        s += res[i] * res[i];
    return s;
}

/* int IMG_FindPose(int approximateIterations, float* ccamPoseInit, NativeTarget* segments,
 *                  int numSegments, float* ccamPoseOut)
 * The pose that minimises the squared pixel residuals of the observations (Levenberg-Marquardt
 * from the initial pose, at most approximateIterations steps; at least 3 observations). */
int32_t IMG_FindPose(int32_t approximateIterations, const float *ccamPoseInit, const NativeTarget *segments,
                     int32_t numSegments, float *ccamPoseOut)
{
    if (ccamPoseInit == NULL || segments == NULL || ccamPoseOut == NULL || numSegments < 3 || approximateIterations <= 0)
        return IMG_PARAM_ERR;
    int m = 2 * numSegments;
    double *res = malloc(sizeof(double) * m * 8);
    if (!res)
        return IMG_MALLOC_ERR;
    double *trial = res + m, *jac = res + 2 * m; /* jac: 6 columns of m */
    double pose[6], lambda = 1e-3;
    for (int i = 0; i < 6; i++)
        pose[i] = ccamPoseInit[i];
    int32_t result = IMG_OK;
    if (!residuals(pose, segments, numSegments, res))
    {
        result = IMG_NO_CONVERGENCE_ERR;
        goto done;
    }
    double cost = sum_of_squares(res, m);
    for (int iter = 0; iter < approximateIterations && cost > 1e-18; iter++)
    {
        for (int p = 0; p < 6; p++)
        {
            double h = p < 3 ? 1e-6 : 1e-6 * fmax(1.0, fabs(pose[p]));
            double shifted[6];
            memcpy(shifted, pose, sizeof pose);
            shifted[p] += h;
            if (!residuals(shifted, segments, numSegments, trial))
            {
                result = IMG_NO_CONVERGENCE_ERR;
                goto done;
            }
            for (int i = 0; i < m; i++)
                jac[p * m + i] = (trial[i] - res[i]) / h;
        }
        double jtj[6][6], jtr[6];
        for (int a = 0; a < 6; a++)
        {
            jtr[a] = 0.0;
            for (int i = 0; i < m; i++)
                jtr[a] -= jac[a * m + i] * res[i];
            for (int b = 0; b < 6; b++)
            {
                double s = 0.0;
                for (int i = 0; i < m; i++)
                    s += jac[a * m + i] * jac[b * m + i];
                jtj[a][b] = s;
            }
        }
        int improved = 0;
        while (lambda < 1e12)
        {
            double a[6][6], step[6], candidate[6];
            memcpy(a, jtj, sizeof a);
            memcpy(step, jtr, sizeof step);
            for (int d = 0; d < 6; d++)
                a[d][d] += lambda * (jtj[d][d] > 0 ? jtj[d][d] : 1.0);
            if (solve6(a, step))
            {
                for (int d = 0; d < 6; d++)
                    candidate[d] = pose[d] + step[d];
                if (residuals(candidate, segments, numSegments, trial))
                {
                    double trialCost = sum_of_squares(trial, m);
                    if (trialCost < cost)
                    {
                        memcpy(pose, candidate, sizeof pose);
                        memcpy(res, trial, sizeof(double) * m);
                        double gain = cost - trialCost;
                        cost = trialCost;
                        lambda = fmax(lambda * 0.1, 1e-12);
                        improved = gain > 1e-14 * (1.0 + cost);
                        break;
                    }
                }
            }
            lambda *= 10.0;
        }
        if (!improved)
            break;
    }
    for (int i = 0; i < 6; i++)
        ccamPoseOut[i] = (float)pose[i];
done:
    free(res);
    return result;
}

/* Intensity-weighted centroid of the bright pixels (above the middle between the window's mean
 * and its maximum) of a window; returns 0 when the window has no contrast. */
static int bright_centroid(const NativeBounds *image, int x0, int y0, int x1, int y1, double *cu, double *cv)
{
    double sum = 0.0, max = 0.0;
    int count = 0;
    for (int y = y0; y <= y1; y++)
        for (int x = x0; x <= x1; x++)
        {
            const RgbPixel *p = &image->Pixels[(size_t)y * image->Width + x];
            double l = (p->Red + p->Green + p->Blue) / 3.0;
            sum += l;
            max = fmax(max, l);
            count++;
        }
    if (count == 0)
        return 0;
    double threshold = 0.5 * (sum / count + max);
    if (max - sum / count < 1.0)
        return 0;
    double w = 0.0, su = 0.0, sv = 0.0;
    for (int y = y0; y <= y1; y++)
        for (int x = x0; x <= x1; x++)
        {
            const RgbPixel *p = &image->Pixels[(size_t)y * image->Width + x];
            double l = (p->Red + p->Green + p->Blue) / 3.0 - threshold;
            if (l > 0)
            {
                w += l;
                su += l * x;
                sv += l * y;
            }
        }
    if (w <= 0)
        return 0;
    *cu = su / w;
    *cv = sv / w;
    return 1;
}

/* int IMG_FindMatchesExtCam(NativeFeature* images, int numImages, NativeCameraModel* fisheyes,
 *     int numFisheyes, NativeTarget* targets, int* searchRadii, int numTargets, float* initCamOri,
 *     int maximumIterations, NativeBounds* outputMatches)
 * For each image i and target k: the target centre is projected into the image with the initial
 * pose and the image's head rotation and camera model (fisheyes[i], the last one for the rest);
 * around it, in a window of +/- searchRadii[k] px (16 when <= 0), the bright blob's centroid is
 * taken and the window moved onto it, up to maximumIterations times. outputMatches[i * numTargets
 * + k] gets the final window (X, Y its top-left corner in image pixels, Width, Height, Pixels
 * pointing at that corner in the image's own rows) or all zero when the target is not seen.
 * Returns the number of targets found (negative: a missing or empty input). */
int32_t IMG_FindMatchesExtCam(const NativeFeature *images, int32_t numImages, const NativeCameraModel *fisheyes,
                              int32_t numFisheyes, const NativeTarget *targets, const int32_t *searchRadii,
                              int32_t numTargets, const float *initCamOri, int32_t maximumIterations,
                              NativeBounds *outputMatches)
{
    if (images == NULL || numImages <= 0 || fisheyes == NULL || numFisheyes <= 0 || targets == NULL
        || numTargets <= 0 || initCamOri == NULL || outputMatches == NULL)
        return -IMG_PARAM_ERR;
    double pose[6];
    for (int i = 0; i < 6; i++)
        pose[i] = initCamOri[i];
    int found = 0;
    for (int i = 0; i < numImages; i++)
    {
        const NativeBounds *image = &images[i].Bounds;
        const NativeCameraModel *cam = &fisheyes[i < numFisheyes ? i : numFisheyes - 1];
        double head[3][3];
        for (int r = 0; r < 3; r++)
            for (int c = 0; c < 3; c++)
                head[r][c] = images[i].Calibration.Secondary[r * 3 + c];
        for (int k = 0; k < numTargets; k++)
        {
            NativeBounds *match = &outputMatches[i * numTargets + k];
            memset(match, 0, sizeof *match);
            if (image->Pixels == NULL || image->Width <= 0 || image->Height <= 0)
                continue;
            double point[3] = { targets[k].Translation[0], targets[k].Translation[1], targets[k].Translation[2] };
            double x[3], u, v;
            to_camera(pose, head, point, x);
            if (!project(cam, x, &u, &v))
                continue;
            u -= image->X;
            v -= image->Y;
            int radius = searchRadii != NULL && searchRadii[k] > 0 ? searchRadii[k] : 16;
            int seen = 0, x0 = 0, y0 = 0, x1 = -1, y1 = -1;
            for (int iter = 0; iter < (maximumIterations > 0 ? maximumIterations : 1); iter++)
            {
                int cu = (int)lround(u), cv = (int)lround(v);
                x0 = cu - radius < 0 ? 0 : cu - radius;
                y0 = cv - radius < 0 ? 0 : cv - radius;
                x1 = cu + radius >= image->Width ? image->Width - 1 : cu + radius;
                y1 = cv + radius >= image->Height ? image->Height - 1 : cv + radius;
                if (x0 > x1 || y0 > y1 || !bright_centroid(image, x0, y0, x1, y1, &u, &v))
                {
                    seen = 0;
                    break;
                }
                seen = 1;
            }
            if (!seen)
                continue;
            int cu = (int)lround(u), cv = (int)lround(v);
            x0 = cu - radius < 0 ? 0 : cu - radius;
            y0 = cv - radius < 0 ? 0 : cv - radius;
            x1 = cu + radius >= image->Width ? image->Width - 1 : cu + radius;
            y1 = cv + radius >= image->Height ? image->Height - 1 : cv + radius;
            match->X = x0 + image->X;
            match->Y = y0 + image->Y;
            match->Width = x1 - x0 + 1;
            match->Height = y1 - y0 + 1;
            match->Pixels = image->Pixels + (size_t)y0 * image->Width + x0;
            found++;
        }
    }
    return found;
}
