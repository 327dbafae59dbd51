/*
 * Stand-in for user32.dll's SendMessage and SendMessageA as src/CustomRichTextBox.cs calls them,
 * reached under Mono through the dllmap in src/App.config. Windows' RichEdit is not rebuilt:
 * every message is answered 0 but two, which are handed to User32StandIn.RichEditStandIn
 * (User32StandIn.dll beside this library): EM_FORMATRANGE to FormatRange, where Mono's own
 * RichTextBox draws the control into the caller's DC, and EM_SETRECT to SetRect, which lays the
 * box's text out inside the given rectangle. The managed code runs in the calling Mono through
 * its embedding API.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <mono/jit/jit.h>
#include <mono/metadata/assembly.h>

#define EM_SETRECT 0xB3
#define EM_FORMATRANGE 0x439

static MonoClass *stand_in;

static MonoMethod *find_method(const char *name)
{
	Dl_info info;
	char path[4096], *slash;
	MonoAssembly *assembly;
	if (stand_in == NULL && dladdr((void *)find_method, &info)) {
		snprintf(path, sizeof path, "%s", info.dli_fname);
		slash = strrchr(path, '/');
		snprintf(slash != NULL ? slash + 1 : path, sizeof path - (slash != NULL ? slash + 1 - path : 0), "User32StandIn.dll");
		assembly = mono_domain_assembly_open(mono_domain_get(), path);
		if (assembly != NULL) stand_in = mono_class_from_name(mono_assembly_get_image(assembly), "User32StandIn", "RichEditStandIn");
	}
	return stand_in != NULL ? mono_class_get_method_from_name(stand_in, name, 2) : NULL;
}

intptr_t SendMessage(void *hwnd, int msg, intptr_t wparam, void *lparam)
{
	void *args[2];
	MonoMethod *method;
	MonoObject *result, *exception = NULL;
	if (msg != EM_FORMATRANGE && msg != EM_SETRECT) return 0;
	method = find_method(msg == EM_FORMATRANGE ? "FormatRange" : "SetRect");
	if (method == NULL) return 0;
	args[0] = &hwnd;
	args[1] = &lparam;
	result = mono_runtime_invoke(method, NULL, args, &exception);
	return exception == NULL && result != NULL ? *(int *)mono_object_unbox(result) : 0;
}

/* Its 32-bit parameters carry no pointer, and the program sends it only the language options. */
int SendMessageA(void *hwnd, int msg, int wparam, int lparam)
{
	return 0;
}
