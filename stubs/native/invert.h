/* Shared by the native stand-ins (GeoMath.c, GeoMathLib2.c, FitModule.c): the matrix inversion their least-squares fits use. */
#include <math.h>

/* Inverts the n x n matrix a (row-major, overwritten) into inv by Gauss-Jordan elimination with
 * partial pivoting; returns 0 when singular. */
static int invert(double *a, double *inv, int n)
{
    for (int r = 0; r < n; r++)
        for (int c = 0; c < n; c++)
            inv[r * n + c] = r == c;
    for (int col = 0; col < n; col++)
    {
        int pivot = col;
        for (int r = col + 1; r < n; r++)
            if (fabs(a[r * n + col]) > fabs(a[pivot * n + col]))
                pivot = r;
        if (fabs(a[pivot * n + col]) < 1e-300)
            return 0;
        for (int c = 0; c < n; c++)
        {
            double t = a[col * n + c]; a[col * n + c] = a[pivot * n + c]; a[pivot * n + c] = t;
            t = inv[col * n + c]; inv[col * n + c] = inv[pivot * n + c]; inv[pivot * n + c] = t;
        }
        double p = a[col * n + col];
        for (int c = 0; c < n; c++)
        {
            a[col * n + c] /= p;
            inv[col * n + c] /= p;
        }
        for (int r = 0; r < n; r++)
        {
            double f = a[r * n + col];
            if (r == col || f == 0.0)
                continue;
            for (int c = 0; c < n; c++)
            {
                a[r * n + c] -= f * a[col * n + c];
                inv[r * n + c] -= f * inv[col * n + c];
            }
        }
    }
    return 1;
}
