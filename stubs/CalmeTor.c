/* Stand-in for the native CalmeTor library, which can't be had here.
   Drift is the change in mean Z from the reference point map. */
#include <stdlib.h>
#include <string.h>

typedef struct { int count; float *xyz; } PointMap;
typedef struct { void *sid; } CCompensatorHandle;
typedef struct { int count; double refZ, drift; } State;

static double MeanZ(PointMap *pm)
{
    double sum = 0;
    for (int i = 0; i < pm->count; i++)
        sum += pm->xyz[3 * i + 2];
    return sum / pm->count;
}

/* 1 for no compensator or point map, 2 for a count unlike the reference's. */
static int Check(State *s, PointMap *pm)
{
    return !s || !pm ? 1 : pm->count != s->count ? 2 : 0;
}

void *PointMap_Create(float *xyz, int count)
{
    PointMap *pm = count < 1 ? NULL : malloc(sizeof *pm);
    if (pm)
        *pm = (PointMap){ count, xyz };
    return pm;
}

void *Image_Create(const void *pixels, int count)
{
    return count < 1 ? NULL : memcpy(malloc(count), pixels, count);
}

CCompensatorHandle Compensator_Create(void)
{
    return (CCompensatorHandle){ calloc(1, sizeof(State)) };
}

int Compensator_IsValid(CCompensatorHandle h) { return h.sid != NULL; }

void Compensator_Destroy(CCompensatorHandle h) { free(h.sid); }

int Compensator_Initialize(CCompensatorHandle h, PointMap *pm, void *img, int marker)
{
    State *s = h.sid;
    if (!s || !pm)
        return 1;
    s->count = pm->count;
    s->refZ = MeanZ(pm);
    return 0;
}

int Compensator_Update(CCompensatorHandle h, PointMap *pm, void *img, double *driftUM)
{
    State *s = h.sid;
    int hr = Check(s, pm);
    if (hr)
        return hr;
    s->drift = MeanZ(pm) - s->refZ;
    *driftUM = 1000 * s->drift;
    return 0;
}

int Compensator_Apply(CCompensatorHandle h, PointMap *pm)
{
    State *s = h.sid;
    int hr = Check(s, pm);
    if (hr)
        return hr;
    for (int i = 0; i < pm->count; i++)
        pm->xyz[3 * i + 2] -= s->drift;
    return 0;
}
