/*
 * Stand-in for AutoSetupMatchingSearcher.dll, which cannot be had: it matches targets measured
 * from the scanner to control points of the store (auto resection, 002 AutoSetupMatchingSearcherCpp).
 * It applies the same rule as 002's managed AutoSetupMatchingSearcherCSharp:
 *  - every pair of points in each list forms a segment, ordered from its lower to its higher
 *    point; a segment has a height (|dZ|) and a horizontal length (sqrt(dX^2 + dY^2));
 *  - each control segment is compared with each measured segment; when both the horizontal
 *    lengths differ by less than the planimetric tolerance and the heights by less than the
 *    altimetric one, the lower ends and the higher ends are paired (measured -> control), each
 *    pairing weighted by |height delta| + |horizontal delta|; a measured segment whose height is
 *    below the altimetric tolerance is paired both ways round (its later point first);
 *  - a pairing found more than once keeps its smallest weight (at its first position);
 *  - the pairings are returned sorted by weight, ascending (stable).
 * Input: the two point lists as ANSI text, one point a line, fields separated by ';':
 *   control points  "name;X;Y;Z"                 (name ignored, point number = line order)
 *   measured points "name;az;vt;dist;X;Y;Z"      (only X;Y;Z are used)
 * A decimal comma is read like a decimal point. Output: "meas,control;" for each pairing, NUL-terminated, in the caller's
 * buffer of numIndx bytes; pairings that do not fit whole are left out.
 */
#include <stdlib.h>
#include <string.h>
#include <stdio.h>
#include <math.h>

typedef struct { double x, y, z; } Point;
typedef struct { int lower, higher; double height, horizontal; } Segment;
typedef struct { int meas, control; double weight; } Pairing;

/* Reads one number from a field, a decimal comma taken as a point. */
static double parse_number(const char *begin, const char *end)
{
    char buf[64];
    size_t n = (size_t)(end - begin);
    if (n >= sizeof buf)
        n = sizeof buf - 1;
    for (size_t i = 0; i < n; i++)
        buf[i] = begin[i] == ',' ? '.' : begin[i];
    buf[n] = '\0';
    return strtod(buf, NULL);
}

/* Parses the lines of text into points, reading X;Y;Z from the fields firstField..firstField+2. */
static int parse_points(const char *text, int firstField, Point **out)
{
    int count = 0, capacity = 16;
    Point *points = malloc(sizeof(Point) * capacity);
    const char *line = text;
    while (points && *line)
    {
        const char *lineEnd = line + strcspn(line, "\r\n");
        const char *fields[8];
        const char *fieldEnds[8];
        int numFields = 0;
        const char *f = line;
        while (numFields < 8)
        {
            const char *fe = f;
            while (fe < lineEnd && *fe != ';')
                fe++;
            fields[numFields] = f;
            fieldEnds[numFields] = fe;
            numFields++;
            if (fe >= lineEnd)
                break;
            f = fe + 1;
        }
        if (numFields >= firstField + 3)
        {
            if (count == capacity)
            {
                capacity *= 2;
                Point *grown = realloc(points, sizeof(Point) * capacity);
                if (!grown)
                {
                    free(points);
                    return -1;
                }
                points = grown;
            }
            points[count].x = parse_number(fields[firstField], fieldEnds[firstField]);
            points[count].y = parse_number(fields[firstField + 1], fieldEnds[firstField + 1]);
            points[count].z = parse_number(fields[firstField + 2], fieldEnds[firstField + 2]);
            count++;
        }
        line = lineEnd;
        while (*line == '\r' || *line == '\n')
            line++;
    }
    if (!points)
        return -1;
    *out = points;
    return count;
}

/* All segments of a point list, each from its lower to its higher end (the first on a tie). */
static Segment *make_segments(const Point *p, int n, int *numSegments)
{
    int count = n * (n - 1) / 2;
    Segment *segments = malloc(sizeof(Segment) * (count > 0 ? count : 1));
    int k = 0;
    if (!segments)
        return NULL;
    for (int i = 0; i < n; i++)
    {
        for (int j = i + 1; j < n; j++)
        {
            int lower = i, higher = j;
            if (p[i].z > p[j].z)
            {
                lower = j;
                higher = i;
            }
            segments[k].lower = lower;
            segments[k].higher = higher;
            segments[k].height = fabs(p[lower].z - p[higher].z);
            segments[k].horizontal = sqrt(pow(p[lower].x - p[higher].x, 2) + pow(p[lower].y - p[higher].y, 2));
            k++;
        }
    }
    *numSegments = count;
    return segments;
}

/* Adds a pairing or lowers the weight of the one already held, keeping its position. */
static void add_pairing(Pairing *pairings, int *count, int *slotOf, int numControl, int meas, int control, double weight)
{
    int key = meas * numControl + control;
    if (slotOf[key] >= 0)
    {
        if (weight < pairings[slotOf[key]].weight)
            pairings[slotOf[key]].weight = weight;
        return;
    }
    slotOf[key] = *count;
    pairings[*count].meas = meas;
    pairings[*count].control = control;
    pairings[*count].weight = weight;
    (*count)++;
}

/* Stable ascending sort by weight (insertion sort keeps equal weights in order). */
static void sort_pairings(Pairing *pairings, int count)
{
    for (int i = 1; i < count; i++)
    {
        Pairing item = pairings[i];
        int j = i - 1;
        while (j >= 0 && pairings[j].weight > item.weight)
        {
            pairings[j + 1] = pairings[j];
            j--;
        }
        pairings[j + 1] = item;
    }
}

/* int ASMS_FindMeasuredPointsC(char[] DBpoints, char[] measpoints, byte[] retPointsIndx,
 *                              uint numIndx, double dTol, double vTol)
 * Returns the number of pairings written, or -1 when memory runs out. */
int ASMS_FindMeasuredPointsC(const char *dbPoints, const char *measPoints, unsigned char *retPointsIndx,
                             unsigned int numIndx, double dTol, double vTol)
{
    Point *control = NULL, *measured = NULL;
    Segment *controlSegments = NULL, *measuredSegments = NULL;
    Pairing *pairings = NULL;
    int *slotOf = NULL;
    int numControl, numMeasured, numControlSegments = 0, numMeasuredSegments = 0, numPairings = 0;
    int written = -1;

    if (retPointsIndx == NULL || numIndx == 0)
        return -1;
    retPointsIndx[0] = '\0';
    if (dbPoints == NULL || measPoints == NULL)
        return 0;

    numControl = parse_points(dbPoints, 1, &control);
    numMeasured = parse_points(measPoints, 4, &measured);
    if (numControl < 0 || numMeasured < 0)
        goto done;

    controlSegments = make_segments(control, numControl, &numControlSegments);
    measuredSegments = make_segments(measured, numMeasured, &numMeasuredSegments);
    slotOf = malloc(sizeof(int) * (numControl * numMeasured > 0 ? numControl * numMeasured : 1));
    pairings = malloc(sizeof(Pairing) * (numControl * numMeasured > 0 ? numControl * numMeasured : 1));
    if (!controlSegments || !measuredSegments || !slotOf || !pairings)
        goto done;
    for (int i = 0; i < numControl * numMeasured; i++)
        slotOf[i] = -1;

    for (int c = 0; c < numControlSegments; c++)
    {
        for (int m = 0; m < numMeasuredSegments; m++)
        {
            double heightDelta = fabs(controlSegments[c].height - measuredSegments[m].height);
            double horizontalDelta = fabs(controlSegments[c].horizontal - measuredSegments[m].horizontal);
            if (horizontalDelta < dTol && heightDelta < vTol)
            {
                double weight = fabs(heightDelta) + fabs(horizontalDelta);
                int lower = measuredSegments[m].lower, higher = measuredSegments[m].higher;
                if (measuredSegments[m].height < vTol)
                {
                    int i = lower < higher ? lower : higher, j = lower + higher - i;
                    add_pairing(pairings, &numPairings, slotOf, numControl, j, controlSegments[c].lower, weight);
                    add_pairing(pairings, &numPairings, slotOf, numControl, i, controlSegments[c].higher, weight);
                    lower = i;
                    higher = j;
                }
                add_pairing(pairings, &numPairings, slotOf, numControl,
                            lower, controlSegments[c].lower, weight);
                add_pairing(pairings, &numPairings, slotOf, numControl,
                            higher, controlSegments[c].higher, weight);
            }
        }
    }
    sort_pairings(pairings, numPairings);

    {
        size_t used = 0;
        written = 0;
        for (int i = 0; i < numPairings; i++)
        {
            char entry[32];
            int len = snprintf(entry, sizeof entry, "%d,%d;", pairings[i].meas, pairings[i].control);
            if (len < 0 || used + (size_t)len + 1 > numIndx)
                break;
            memcpy(retPointsIndx + used, entry, (size_t)len);
            used += (size_t)len;
            written++;
        }
        retPointsIndx[used] = '\0';
    }

done:
    free(control);
    free(measured);
    free(controlSegments);
    free(measuredSegments);
    free(slotOf);
    free(pairings);
    return written;
}

/* int ASMS_GetVersion(out int pMajorVersion, out int pMinorVersion): the version of the rule
 * it follows, that of AutoSetupMatchingSearcherCSharp (1.0). */
int ASMS_GetVersion(int *pMajorVersion, int *pMinorVersion)
{
    if (pMajorVersion)
        *pMajorVersion = 1;
    if (pMinorVersion)
        *pMinorVersion = 0;
    return 0;
}
