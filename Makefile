RUNNER = $(HOME)/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe

all:
	mkdir -p bin
	g++ -O2 -shared -fPIC -o bin/libMFEngine.so src/MFEngine/MFEngine.cpp -lz -llzo2 -llzma
	gcc -O2 -shared -fPIC -o bin/libwin32.so stubs/win32.c
	dotnet build tests/PackerNET.Tests.csproj

test: all
	xvfb-run -a mono $(RUNNER) bin/PackerNET.Tests.dll -noshadow

run: all
	mono bin/PackerNET.exe
