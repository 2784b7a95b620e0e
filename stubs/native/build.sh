#!/usr/bin/env bash
# Builds each stand-in here (<name>.c) into bin/lib<name>.so; native.props copies them next to
# the assemblies of the projects that import it, where Mono finds DllImport("<name>").
set -euo pipefail
cd "$(dirname "$0")"
mkdir -p bin
for src in *.c; do gcc -shared -fPIC -O2 -o "bin/lib${src%.c}.so" "$src"; done
