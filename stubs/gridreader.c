/*
 * Stand-in for the host's native grid reader micapsBaseA.dll, which cannot be had here.
 * readMicaps4 reads a text grid file: a first line of description, then whitespace-separated
 * numbers: year month day hour lead level, lonStep latStep startLon endLon startLat endLat
 * lonCount latCount, contourInterval contourStart contourEnd smooth bold, then
 * lonCount*latCount values row by row. It returns [0] its own length, [1] lonCount,
 * [2] latCount, [3] startLon, [4] startLat, [5] endLon, [6] endLat, [7] lonStep, [8] latStep,
 * [9] largest value, [10] smallest value, [11..] the values in file order; [0] is -1 when the
 * file cannot be read or holds too few numbers. The array stays valid until the next call.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static float failed[1] = { -1 };
static float *last = NULL;

float *readMicaps4(const char *path)
{
    char name[4096];
    float head[19];
    int i, ch, n;
    FILE *f;

    /* Backslashes in the path are read as '/'. */
    strncpy(name, path, sizeof name - 1);
    name[sizeof name - 1] = 0;
    for (i = 0; name[i]; i++)
        if (name[i] == '\\')
            name[i] = '/';
    f = fopen(name, "r");
    if (!f)
        return failed;
    while ((ch = fgetc(f)) != EOF && ch != '\n')
        ;
    for (i = 0; i < 19; i++)
        if (fscanf(f, "%f", &head[i]) != 1)
            break;
    n = (int)head[12] * (int)head[13];
    if (i < 19 || head[12] < 1 || head[13] < 1) {
        fclose(f);
        return failed;
    }
    free(last);
    last = malloc((11 + n) * sizeof(float));
    for (i = 0; i < n; i++)
        if (fscanf(f, "%f", &last[11 + i]) != 1)
            break;
    fclose(f);
    if (i < n)
        return failed;
    last[0] = 11 + n;
    last[1] = head[12];
    last[2] = head[13];
    last[3] = head[8];
    last[4] = head[10];
    last[5] = head[9];
    last[6] = head[11];
    last[7] = head[6];
    last[8] = head[7];
    last[9] = last[10] = last[11];
    for (i = 1; i < n; i++) {
        if (last[11 + i] > last[9])
            last[9] = last[11 + i];
        if (last[11 + i] < last[10])
            last[10] = last[11 + i];
    }
    return last;
}
