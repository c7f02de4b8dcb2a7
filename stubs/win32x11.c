/*
 * Stand-in for the Windows API under Mono on X11; not part of the product.
 *
 * Calq calls user32.dll and gdi32.dll for its layered window (UpdateLayeredWindow) and
 * its system-wide hotkey (RegisterHotKey). Those libraries do not exist on Linux, so
 * stubs/mono-env.sh maps both to this library. It holds only the functions that
 * src/Win32.cs declares and does their work with Xlib:
 * - the DC functions keep which bitmap is selected; under Mono an HBITMAP from
 *   Bitmap.GetHbitmap is a libgdiplus GpBitmap, read with GdipBitmapGetPixel;
 * - UpdateLayeredWindow moves the window to the given position and shows the bitmap,
 *   each pixel's alpha times SourceConstantAlpha / 255 blended over black, in a child
 *   window above the form's controls that lets the mouse through (no compositing here);
 * - RegisterHotKey grabs the key on the root window and posts WM_HOTKEY to the window
 *   the way Mono's own PostMessage does (a ClientMessage of type _SWF_PostMessageAtom).
 */
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <X11/keysym.h>
#include <X11/extensions/shape.h>
#include <pthread.h>
#include <poll.h>
#include <stdint.h>
#include <stdlib.h>

typedef int BOOL;
typedef struct { int32_t x, y; } POINT;
typedef struct { int32_t cx, cy; } SIZE;
typedef struct { unsigned char BlendOp, BlendFlags, SourceConstantAlpha, AlphaFormat; } BLENDFUNCTION;
typedef struct { void *selected; } DC;

#define AC_SRC_ALPHA 0x01
#define ULW_ALPHA 0x02
#define MOD_ALT 0x1
#define MOD_CONTROL 0x2
#define MOD_SHIFT 0x4
#define MOD_WIN 0x8
#define WM_HOTKEY 0x0312
#define MAX_ENTRIES 32

/* libgdiplus */
extern int GdipBitmapGetPixel(void *bitmap, int x, int y, uint32_t *argb);
extern int GdipDisposeImage(void *image);

typedef struct { Window hwnd; int id; unsigned int vk, mods; KeyCode code; unsigned int state; } Hotkey;
typedef struct { Window hwnd, overlay; XImage *image; } Layer;

static Display *dpy;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_once_t once = PTHREAD_ONCE_INIT;
static int (*previous_handler)(Display *, XErrorEvent *);
static int x_error;
static Hotkey hotkeys[MAX_ENTRIES];
static Layer layers[MAX_ENTRIES];
/* NumLock (Mod2) and CapsLock must not stop a hotkey, so each is grabbed with them too */
static const unsigned int lock_masks[] = { 0, LockMask, Mod2Mask, LockMask | Mod2Mask };

/* Errors on this library's own connection are noted, never fatal; others go to Mono's handler */
static int on_error(Display *d, XErrorEvent *e)
{
	if (d == dpy) {
		x_error = e->error_code;
		return 0;
	}
	return previous_handler ? previous_handler(d, e) : 0;
}

static void put_image(Layer *layer)
{
	XPutImage(dpy, layer->overlay, DefaultGC(dpy, DefaultScreen(dpy)), layer->image,
		0, 0, 0, 0, layer->image->width, layer->image->height);
}

static void handle(XEvent *ev)
{
	int i;
	if (ev->type == Expose && ev->xexpose.count == 0) {
		for (i = 0; i < MAX_ENTRIES; i++)
			if (layers[i].image && layers[i].overlay == ev->xexpose.window)
				put_image(&layers[i]);
	} else if (ev->type == KeyPress) {
		unsigned int state = ev->xkey.state & (ShiftMask | ControlMask | Mod1Mask | Mod4Mask);
		for (i = 0; i < MAX_ENTRIES; i++) {
			if (hotkeys[i].hwnd && hotkeys[i].code == ev->xkey.keycode && hotkeys[i].state == state) {
				XEvent msg = { 0 };
				msg.xclient.type = ClientMessage;
				msg.xclient.window = hotkeys[i].hwnd;
				msg.xclient.message_type = XInternAtom(dpy, "_SWF_PostMessageAtom", False);
				msg.xclient.format = 32;
				msg.xclient.data.l[0] = hotkeys[i].hwnd;
				msg.xclient.data.l[1] = WM_HOTKEY;
				msg.xclient.data.l[2] = hotkeys[i].id;
				msg.xclient.data.l[3] = (hotkeys[i].vk << 16) | hotkeys[i].mods;
				XSendEvent(dpy, hotkeys[i].hwnd, False, NoEventMask, &msg);
			}
		}
	}
	XFlush(dpy);
}

static void *listen_events(void *unused)
{
	struct pollfd fd = { ConnectionNumber(dpy), POLLIN, 0 };
	XEvent ev;
	for (;;) {
		/* the timeout also picks up events that a call on another thread read into the queue */
		poll(&fd, 1, 100);
		pthread_mutex_lock(&lock);
		while (XPending(dpy)) {
			XNextEvent(dpy, &ev);
			handle(&ev);
		}
		pthread_mutex_unlock(&lock);
	}
	return unused;
}

static void init(void)
{
	pthread_t thread;
	dpy = XOpenDisplay(NULL);
	if (!dpy)
		return;
	previous_handler = XSetErrorHandler(on_error);
	pthread_create(&thread, NULL, listen_events, NULL);
	pthread_detach(thread);
}

/* Takes the lock on this library's connection; FALSE where there is no display */
static BOOL begin(void)
{
	pthread_once(&once, init);
	if (!dpy)
		return 0;
	pthread_mutex_lock(&lock);
	x_error = 0;
	return 1;
}

/* Waits for the server's answer to the calls since begin(); TRUE where none failed */
static BOOL end(void)
{
	BOOL ok;
	XSync(dpy, False);
	ok = x_error == 0;
	pthread_mutex_unlock(&lock);
	return ok;
}

void *GetDC(void *hWnd) { return calloc(1, sizeof(DC)); }
void *CreateCompatibleDC(void *hdc) { return calloc(1, sizeof(DC)); }
int ReleaseDC(void *hWnd, DC *hdc) { free(hdc); return 1; }
BOOL DeleteDC(DC *hdc) { free(hdc); return 1; }
BOOL DeleteObject(void *bitmap) { return GdipDisposeImage(bitmap) == 0; }

void *SelectObject(DC *hdc, void *object)
{
	void *old = hdc->selected;
	hdc->selected = object;
	return old;
}

static unsigned int channel(unsigned int value, unsigned long mask)
{
	return (unsigned int)(((unsigned long)value << __builtin_ctzl(mask)) & mask);
}

BOOL UpdateLayeredWindow(void *hwnd, DC *hdcDst, POINT *pptDst, SIZE *psize, DC *hdcSrc, POINT *pptSrc,
	uint32_t crKey, BLENDFUNCTION *pblend, uint32_t dwFlags)
{
	Window window = (Window)(uintptr_t)hwnd, root, parent, child, top, *children;
	XWindowAttributes attributes;
	Layer *layer = NULL;
	unsigned int count;
	int i, x, y, rx, ry, dx, dy, dw, dh, w, h, sx = pptSrc ? pptSrc->x : 0, sy = pptSrc ? pptSrc->y : 0;
	uint32_t *pixels;

	if (!hdcSrc || !hdcSrc->selected || !psize || !begin())
		return 0;
	w = psize->cx;
	h = psize->cy;
	XGetWindowAttributes(dpy, window, &attributes);
	if (x_error || w <= 0 || h <= 0) {
		end();
		return 0;
	}

	/* like a layered window, the top-level window takes the position and size given */
	XTranslateCoordinates(dpy, window, attributes.root, 0, 0, &rx, &ry, &child);
	dx = pptDst ? pptDst->x - rx : 0;
	dy = pptDst ? pptDst->y - ry : 0;
	dw = w - attributes.width;
	dh = h - attributes.height;
	if (dx || dy || dw || dh) {
		for (top = window; XQueryTree(dpy, top, &root, &parent, &children, &count); top = parent) {
			XFree(children);
			if (parent == root)
				break;
		}
		XGetWindowAttributes(dpy, top, &attributes);
		XMoveResizeWindow(dpy, top, attributes.x + dx, attributes.y + dy, attributes.width + dw, attributes.height + dh);
		XGetWindowAttributes(dpy, window, &attributes);
	}

	pixels = malloc((size_t)w * h * 4);
	for (y = 0; y < h; y++) {
		for (x = 0; x < w; x++) {
			uint32_t argb = 0, a = 255;
			GdipBitmapGetPixel(hdcSrc->selected, sx + x, sy + y, &argb);
			if ((dwFlags & ULW_ALPHA) && pblend) {
				if (pblend->AlphaFormat & AC_SRC_ALPHA)
					a = argb >> 24;
				a = a * pblend->SourceConstantAlpha / 255;
			}
			pixels[y * w + x] = channel(((argb >> 16) & 255) * a / 255, attributes.visual->red_mask)
				| channel(((argb >> 8) & 255) * a / 255, attributes.visual->green_mask)
				| channel((argb & 255) * a / 255, attributes.visual->blue_mask);
		}
	}

	for (i = 0; i < MAX_ENTRIES && !layer; i++)
		if (layers[i].hwnd == window)
			layer = &layers[i];
	for (i = 0; i < MAX_ENTRIES && !layer; i++) {
		if (!layers[i].hwnd) {
			layer = &layers[i];
			layer->hwnd = window;
			layer->overlay = XCreateSimpleWindow(dpy, window, 0, 0, w, h, 0, 0, 0);
			/* an empty input shape lets clicks through to the controls below */
			XShapeCombineRectangles(dpy, layer->overlay, ShapeInput, 0, 0, NULL, 0, ShapeSet, Unsorted);
			XSelectInput(dpy, layer->overlay, ExposureMask);
			XMapWindow(dpy, layer->overlay);
		}
	}
	if (!layer) {
		free(pixels);
		end();
		return 0;
	}
	if (layer->image)
		XDestroyImage(layer->image);
	layer->image = XCreateImage(dpy, attributes.visual, attributes.depth, ZPixmap, 0, (char *)pixels, w, h, 32, 0);
	XResizeWindow(dpy, layer->overlay, w, h);
	XRaiseWindow(dpy, layer->overlay);
	put_image(layer);
	return end();
}

static KeySym keysym_of(unsigned int vk)
{
	if (vk >= 0x70 && vk <= 0x87)
		return XK_F1 + (vk - 0x70);
	if (vk >= '0' && vk <= '9')
		return XK_0 + (vk - '0');
	if (vk >= 'A' && vk <= 'Z')
		return XK_a + (vk - 'A');
	return NoSymbol;
}

static void grab(Hotkey *hotkey, BOOL on)
{
	int i;
	for (i = 0; i < 4; i++) {
		if (on)
			XGrabKey(dpy, hotkey->code, hotkey->state | lock_masks[i], DefaultRootWindow(dpy), False, GrabModeAsync, GrabModeAsync);
		else
			XUngrabKey(dpy, hotkey->code, hotkey->state | lock_masks[i], DefaultRootWindow(dpy));
	}
}

BOOL RegisterHotKey(void *hWnd, int id, unsigned int fsModifiers, unsigned int vk)
{
	Hotkey *hotkey = NULL;
	KeySym sym = keysym_of(vk);
	int i;

	if (sym == NoSymbol || !begin())
		return 0;
	for (i = 0; i < MAX_ENTRIES && !hotkey; i++)
		if (!hotkeys[i].hwnd)
			hotkey = &hotkeys[i];
	if (!hotkey || !(hotkey->code = XKeysymToKeycode(dpy, sym))) {
		end();
		return 0;
	}
	hotkey->id = id;
	hotkey->vk = vk;
	hotkey->mods = fsModifiers;
	hotkey->state = (fsModifiers & MOD_ALT ? Mod1Mask : 0) | (fsModifiers & MOD_CONTROL ? ControlMask : 0)
		| (fsModifiers & MOD_SHIFT ? ShiftMask : 0) | (fsModifiers & MOD_WIN ? Mod4Mask : 0);
	grab(hotkey, 1);
	XSync(dpy, False);
	/* BadAccess: another program holds the key */
	if (x_error) {
		grab(hotkey, 0);
		end();
		return 0;
	}
	hotkey->hwnd = (Window)(uintptr_t)hWnd;
	return end();
}

BOOL UnregisterHotKey(void *hWnd, int id)
{
	int i;
	if (!begin())
		return 0;
	for (i = 0; i < MAX_ENTRIES; i++) {
		if (hotkeys[i].hwnd == (Window)(uintptr_t)hWnd && hotkeys[i].id == id) {
			grab(&hotkeys[i], 0);
			hotkeys[i].hwnd = 0;
			return end();
		}
	}
	end();
	return 0;
}
