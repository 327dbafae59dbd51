/*
 * Stand-in for user32.dll's SendMessage and SendMessageA as src/CustomRichTextBox.cs calls them,
 * reached under Mono through the dllmap in src/App.config. Windows' RichEdit renderer is not
 * rebuilt: every message is answered 0 but EM_FORMATRANGE, which is handed to
 * User32StandIn.RichEditStandIn.FormatRange (User32StandIn.dll beside this library), where Mono's
 * own RichTextBox draws the control into the caller's DC. The managed code runs in the calling
 * Mono through its embedding API.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <mono/jit/jit.h>
#include <mono/metadata/assembly.h>

#define EM_FORMATRANGE 0x439

static MonoMethod *format_range;

static MonoMethod *find_format_range(void)
{
	Dl_info info;
	char path[4096], *slash;
	MonoAssembly *assembly;
	MonoClass *klass;
	if (format_range != NULL || !dladdr((void *)find_format_range, &info)) return format_range;
	snprintf(path, sizeof path, "%s", info.dli_fname);
	slash = strrchr(path, '/');
	snprintf(slash != NULL ? slash + 1 : path, sizeof path - (slash != NULL ? slash + 1 - path : 0), "User32StandIn.dll");
	assembly = mono_domain_assembly_open(mono_domain_get(), path);
	if (assembly == NULL) return NULL;
	klass = mono_class_from_name(mono_assembly_get_image(assembly), "User32StandIn", "RichEditStandIn");
	if (klass != NULL) format_range = mono_class_get_method_from_name(klass, "FormatRange", 2);
	return format_range;
}

intptr_t SendMessage(void *hwnd, int msg, intptr_t wparam, void *lparam)
{
	void *args[2];
	MonoObject *result, *exception = NULL;
	if (msg != EM_FORMATRANGE || find_format_range() == NULL) return 0;
	args[0] = &hwnd;
	args[1] = &lparam;
	result = mono_runtime_invoke(format_range, NULL, args, &exception);
	return exception == NULL && result != NULL ? *(int *)mono_object_unbox(result) : 0;
}

/* Its 32-bit parameters carry no pointer, and the program sends it only the language options. */
int SendMessageA(void *hwnd, int msg, int wparam, int lparam)
{
	return 0;
}
