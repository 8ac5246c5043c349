# Builds the user32 stand-in and Friendeye with Mono, runs the tests under Xvfb, starts the program.
TESTS = tests/Friendeye.Tests/bin/Debug/Friendeye.Tests.dll
export LD_LIBRARY_PATH := $(CURDIR)/stubs:$(LD_LIBRARY_PATH)

build: stubs/libuser32.so
	xbuild /nologo /verbosity:quiet tests/Friendeye.Tests/Friendeye.Tests.csproj

stubs/libuser32.so: stubs/user32.c
	gcc -shared -fPIC -O2 -o $@ $<

# The screen's half height, 512, is not a multiple of the blink's 48-pixel step.
test: build
	xvfb-run -a -s "-screen 0 1280x1024x24" nunit-console -nologo $(TESTS)

run: build
	mono src/bin/Debug/Friendeye.exe

.PHONY: build test run
