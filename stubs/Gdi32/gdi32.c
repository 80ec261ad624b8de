/* STAND-IN, not Windows' Gdi32.dll: Mono has no Gdi32, and AboutForm's Paint calls CreateRoundRectRgn
 * and DeleteObject from it. These two functions make and free the rounded-rectangle region in
 * libgdiplus, which Mono's System.Drawing uses: the "region handle" returned is a libgdiplus GpRegion,
 * the form that libgdiplus' GdipCreateRegionHrgn (Region.FromHrgn) takes. Built by Pronounce.csproj as
 * bin/libgdi32.so; Pronounce.exe.config maps Gdi32.dll to it. */
#include <dlfcn.h>
#include <stddef.h>

typedef int (*create_path_t)(int, void **);
typedef int (*add_arc_t)(void *, float, float, float, float, float, float);
typedef int (*path_t)(void *);
typedef int (*region_from_path_t)(void *, void **);

static void *gdiplus(const char *name)
{
    static void *library;
    if (library == NULL)
        library = dlopen("libgdiplus.so.0", RTLD_LAZY);
    if (library == NULL)
        library = dlopen("libgdiplus.so", RTLD_LAZY);
    return library == NULL ? NULL : dlsym(library, name);
}

/* The rectangle's right and bottom edges lie outside it; the corners are quarter ellipses of the
 * given width and height. */
void *CreateRoundRectRgn(int left, int top, int right, int bottom, int width, int height)
{
    create_path_t create_path = (create_path_t)gdiplus("GdipCreatePath");
    add_arc_t add_arc = (add_arc_t)gdiplus("GdipAddPathArc");
    path_t close_figure = (path_t)gdiplus("GdipClosePathFigure");
    path_t delete_path = (path_t)gdiplus("GdipDeletePath");
    region_from_path_t region_from_path = (region_from_path_t)gdiplus("GdipCreateRegionPath");
    void *path = NULL;
    void *region = NULL;
    if (!create_path || !add_arc || !close_figure || !delete_path || !region_from_path || create_path(0, &path) != 0)
        return NULL;
    add_arc(path, left, top, width, height, 180, 90);
    add_arc(path, right - width, top, width, height, 270, 90);
    add_arc(path, right - width, bottom - height, width, height, 0, 90);
    add_arc(path, left, bottom - height, width, height, 90, 90);
    close_figure(path);
    region_from_path(path, &region);
    delete_path(path);
    return region;
}

int DeleteObject(void *region)
{
    path_t delete_region = (path_t)gdiplus("GdipDeleteRegion");
    return region != NULL && delete_region != NULL && delete_region(region) == 0;
}
