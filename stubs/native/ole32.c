/*
 * Stand-in for the phone's imaging factory, a COM class created through ole32's CoCreateInstance.
 * Mono calls CoCreateInstance in libole32.so for Activator.CreateInstance(Type.GetTypeFromCLSID).
 * The factory's CreateImageFromBuffer hands out an image object whose Draw draws nothing (no
 * renderer is rebuilt) and succeeds; the image's other methods answer "not implemented".
 * Methods of the program's interfaces carry no [PreserveSig], so Mono passes a trailing pointer
 * for their uint return value.
 */
#include <stdint.h>
#include <string.h>

typedef uint32_t HRESULT;
typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;

#define S_OK 0u
#define E_NOTIMPL 0x80004001u
#define E_NOINTERFACE 0x80004002u
#define E_INVALIDARG 0x80070057u
#define CLASS_E_CLASSNOTAVAILABLE 0x80040111u

static const GUID IID_IUnknown = {0x00000000, 0x0000, 0x0000, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};
static const GUID CLSID_ImagingFactory = {0x327ABDA8, 0x072B, 0x11D3, {0x9D, 0x7B, 0x00, 0x00, 0xF8, 0x1E, 0xF3, 0x2E}};
static const GUID IID_IImagingFactory = {0x327ABDA7, 0x072B, 0x11D3, {0x9D, 0x7B, 0x00, 0x00, 0xF8, 0x1E, 0xF3, 0x2E}};
static const GUID IID_IImage = {0x327ABDA9, 0x072B, 0x11D3, {0x9D, 0x7B, 0x00, 0x00, 0xF8, 0x1E, 0xF3, 0x2E}};

typedef struct Object { void **vtbl; const GUID *iid; } Object;

static HRESULT QueryInterface(Object *self, const GUID *riid, void **ppv)
{
    if (!memcmp(riid, &IID_IUnknown, sizeof(GUID)) || !memcmp(riid, self->iid, sizeof(GUID))) {
        *ppv = self;
        return S_OK;
    }
    *ppv = 0;
    return E_NOINTERFACE;
}

/* The two objects are static, so reference counting has nothing to free. */
static uint32_t AddRef(Object *self) { return 1; }
static uint32_t Release(Object *self) { return 1; }
static HRESULT NotImplemented(void) { return E_NOTIMPL; }

static HRESULT Draw(Object *self, void *hdc, void *dstRect, void *srcRect, uint32_t *result)
{
    *result = 0;
    return S_OK;
}

static void *image_vtbl[] = {
    QueryInterface, AddRef, Release,
    NotImplemented /* GetPhysicalDimension */, NotImplemented /* GetImageInfo */,
    NotImplemented /* SetImageFlags */, Draw, NotImplemented /* PushIntoSink */,
    NotImplemented /* GetThumbnail */
};
static Object image = {image_vtbl, &IID_IImage};

static HRESULT CreateImageFromBuffer(Object *self, const void *buffer, uint32_t size,
                                     int32_t disposalFlag, Object **out, uint32_t *result)
{
    if (!buffer || !size)
        return E_INVALIDARG;
    *out = &image;
    *result = 0;
    return S_OK;
}

static void *factory_vtbl[] = {
    QueryInterface, AddRef, Release,
    NotImplemented /* CreateImageFromStream */, NotImplemented /* CreateImageFromFile */,
    CreateImageFromBuffer
};
static Object factory = {factory_vtbl, &IID_IImagingFactory};

HRESULT CoCreateInstance(const GUID *clsid, void *outer, uint32_t context, const GUID *riid, void **ppv)
{
    if (memcmp(clsid, &CLSID_ImagingFactory, sizeof(GUID))) {
        *ppv = 0;
        return CLASS_E_CLASSNOTAVAILABLE;
    }
    return QueryInterface(&factory, riid, ppv);
}
