# Sourced by calq.sh and test.sh. Builds the stand-in for the Windows API (stubs/win32x11.c)
# and maps user32.dll and gdi32.dll to it for Mono alone, through a copy of Mono's own config:
# Calq.exe.config stays as it is.
stubs_out="$PWD/obj/stubs"
mkdir -p "$stubs_out"
if [ ! "$stubs_out/libwin32x11.so" -nt stubs/win32x11.c ]; then
	gcc -O2 -shared -fPIC -o "$stubs_out/libwin32x11.so" stubs/win32x11.c -lX11 -lXext -lgdiplus -lpthread
fi
sed "s#</configuration>#<dllmap dll=\"user32.dll\" target=\"$stubs_out/libwin32x11.so\"/>\n<dllmap dll=\"gdi32.dll\" target=\"$stubs_out/libwin32x11.so\"/>\n</configuration>#" \
	/etc/mono/config > "$stubs_out/mono.config"
export MONO_CONFIG="$stubs_out/mono.config"
