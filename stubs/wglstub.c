/*
 * Stand-in for the Win32 calls that OpenGL.WGL makes (user32 GetDC and MessageBox, gdi32
 * ChoosePixelFormat and SetPixelFormat, opengl32 wgl*, kernel32 GetLastError), so that the
 * program runs under Mono on X11. It does that work with GLX on the X display; Mesa's libGL
 * renders. OpenGL.dll.config beside OpenGL.dll maps the Windows library names here.
 *
 * A device context is the X window handed to GetDC. Its pixel format is a GLX visual, and its
 * rendering context draws into a child window laid over it: Mono paints the window's own
 * background after the Paint handler, which would wipe a frame drawn there. The child has no
 * background and selects no input, so mouse events still reach the window below.
 */
#include <stdint.h>
#include <stdio.h>
#include <X11/Xlib.h>
#include <GL/gl.h>
#include <GL/glx.h>

/* Laid out as WGL.PIXELFORMATDESCRIPTOR */
typedef struct {
    uint16_t nSize, nVersion;
    uint32_t dwFlags;
    uint8_t iPixelType, cColorBits, cRedBits, cRedShift, cGreenBits, cGreenShift, cBlueBits,
        cBlueShift, cAlphaBits, cAlphaShift, cAccumBits, cAccumRedBits, cAccumGreenBits,
        cAccumBlueBits, cAccumAlphaBits, cDepthBits, cStencilBits, cAuxBuffers, iLayerType,
        bReserved;
    uint32_t dwLayerMask, dwVisibleMask, dwDamageMask;
} PIXELFORMATDESCRIPTOR;

#define PFD_TYPE_RGBA 0
#define PFD_DOUBLEBUFFER 1
#define ERROR_INVALID_HANDLE 6
#define ERROR_NOT_ENOUGH_MEMORY 8
#define ERROR_INVALID_PIXEL_FORMAT 2000
#define MAX_HANDLES 16

typedef struct {
    uint32_t hwnd;          /* the window, also its DC; 0 marks a free slot */
    Window child;           /* created by SetPixelFormat */
    XVisualInfo visual;
    int width, height;
} Surface;

static Display *display;
static Surface surfaces[MAX_HANDLES];
static GLXContext contexts[MAX_HANDLES];  /* an RC is its index + 1 */
static Surface *current;
static uint32_t last_error;
static int x_error;

static int record_x_error(Display *d, XErrorEvent *e)
{
    x_error = e->error_code;
    return 0;
}

static Surface *find_surface(uint32_t hdc)
{
    for (int i = 0; hdc != 0 && i < MAX_HANDLES; i++)
        if (surfaces[i].hwnd == hdc)
            return &surfaces[i];
    last_error = ERROR_INVALID_HANDLE;
    return NULL;
}

static GLXContext find_context(uint32_t hglrc)
{
    if (hglrc == 0 || hglrc > MAX_HANDLES || contexts[hglrc - 1] == NULL) {
        last_error = ERROR_INVALID_HANDLE;
        return NULL;
    }
    return contexts[hglrc - 1];
}

int MessageBox(uint32_t hwnd, const char *text, const char *caption, uint32_t type)
{
    fprintf(stderr, "%s: %s\n", caption, text);
    return 1; /* IDOK */
}

uint32_t GetLastError(void)
{
    return last_error;
}

uint32_t GetDC(uint32_t hwnd)
{
    if (hwnd == 0)
        return 0;
    for (int i = 0; i < MAX_HANDLES; i++)
        if (surfaces[i].hwnd == hwnd)
            return hwnd;
    if (display == NULL && (display = XOpenDisplay(NULL)) == NULL)
        return 0;
    for (int i = 0; i < MAX_HANDLES; i++)
        if (surfaces[i].hwnd == 0) {
            surfaces[i].hwnd = hwnd;
            return hwnd;
        }
    last_error = ERROR_NOT_ENOUGH_MEMORY;
    return 0;
}

/* The format number is the id of the GLX visual that fits the descriptor best. */
int ChoosePixelFormat(uint32_t hdc, const PIXELFORMATDESCRIPTOR *pfd)
{
    int attribs[8], n = 0;
    if (find_surface(hdc) == NULL)
        return 0;
    if (pfd->iPixelType == PFD_TYPE_RGBA)
        attribs[n++] = GLX_RGBA;
    if (pfd->dwFlags & PFD_DOUBLEBUFFER)
        attribs[n++] = GLX_DOUBLEBUFFER;
    attribs[n++] = GLX_DEPTH_SIZE;
    attribs[n++] = pfd->cDepthBits;
    attribs[n++] = GLX_STENCIL_SIZE;
    attribs[n++] = pfd->cStencilBits;
    attribs[n] = None;
    XVisualInfo *vi = glXChooseVisual(display, DefaultScreen(display), attribs);
    if (vi == NULL) {
        last_error = ERROR_INVALID_PIXEL_FORMAT;
        return 0;
    }
    int format = (int)vi->visualid;
    XFree(vi);
    return format;
}

/* Creates the child window with the format's visual; as on Win32, a window takes one format. */
int SetPixelFormat(uint32_t hdc, int format, const PIXELFORMATDESCRIPTOR *pfd)
{
    Surface *s = find_surface(hdc);
    XVisualInfo template, *vi;
    XSetWindowAttributes attrs;
    Window root;
    int count, x, y;
    unsigned int width, height, border, depth;

    if (s == NULL)
        return 0;
    template.visualid = (VisualID)format;
    vi = s->child ? NULL : XGetVisualInfo(display, VisualIDMask, &template, &count);
    if (vi == NULL) {
        last_error = ERROR_INVALID_PIXEL_FORMAT;
        return 0;
    }
    x_error = 0;
    XErrorHandler previous = XSetErrorHandler(record_x_error);
    if (XGetGeometry(display, hdc, &root, &x, &y, &width, &height, &border, &depth)) {
        attrs.background_pixmap = None;
        attrs.border_pixel = 0;
        attrs.backing_store = Always;
        attrs.colormap = XCreateColormap(display, root, vi->visual, AllocNone);
        s->child = XCreateWindow(display, hdc, 0, 0, width, height, 0, vi->depth, InputOutput,
                                 vi->visual, CWBackPixmap | CWBorderPixel | CWBackingStore | CWColormap, &attrs);
        XMapWindow(display, s->child);
    }
    XSync(display, False);
    XSetErrorHandler(previous);
    if (x_error != 0 || s->child == 0) {
        s->child = 0;
        XFree(vi);
        last_error = ERROR_INVALID_HANDLE;
        return 0;
    }
    s->visual = *vi;
    s->width = (int)width;
    s->height = (int)height;
    XFree(vi);
    return 1;
}

uint32_t wglCreateContext(uint32_t hdc)
{
    Surface *s = find_surface(hdc);
    if (s == NULL || s->child == 0) {
        last_error = ERROR_INVALID_PIXEL_FORMAT;
        return 0;
    }
    for (int i = 0; i < MAX_HANDLES; i++)
        if (contexts[i] == NULL) {
            contexts[i] = glXCreateContext(display, &s->visual, NULL, True);
            return contexts[i] ? (uint32_t)i + 1 : 0;
        }
    last_error = ERROR_NOT_ENOUGH_MEMORY;
    return 0;
}

int wglMakeCurrent(uint32_t hdc, uint32_t hglrc)
{
    if (hglrc == 0) {
        current = NULL;
        return display ? glXMakeCurrent(display, None, NULL) : 1;
    }
    GLXContext ctx = find_context(hglrc);
    Surface *s = find_surface(hdc);
    if (ctx == NULL || s == NULL || s->child == 0 || !glXMakeCurrent(display, s->child, ctx))
        return 0;
    current = s;
    return 1;
}

int wglDeleteContext(uint32_t hglrc)
{
    GLXContext ctx = find_context(hglrc);
    if (ctx == NULL)
        return 0;
    if (glXGetCurrentContext() == ctx) {
        glXMakeCurrent(display, None, NULL);
        current = NULL;
    }
    glXDestroyContext(display, ctx);
    contexts[hglrc - 1] = NULL;
    return 1;
}

/* Does nothing until a context is current on the DC. The flush shows the frame at once. */
uint32_t wglSwapBuffers(uint32_t hdc)
{
    Surface *s = find_surface(hdc);
    if (s == NULL || s != current)
        return 0;
    glXSwapBuffers(display, s->child);
    XFlush(display);
    return 1;
}

/* glViewport comes here first: the view passes its panel's size at the start of every frame,
 * and the child window takes that size before the frame is drawn. */
void stub_glViewport(int x, int y, int width, int height)
{
    if (current != NULL && width > 0 && height > 0 &&
        (current->width != width || current->height != height)) {
        XResizeWindow(display, current->child, (unsigned int)width, (unsigned int)height);
        current->width = width;
        current->height = height;
    }
    glViewport(x, y, width, height);
}
