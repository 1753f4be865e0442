#!/bin/bash
# Compila las dos partes, las pruebas y el ejemplo, y ejecuta todas las pruebas con Mono.
# Necesita PostgreSQL en marcha (tools/iniciar-postgres.sh); abre un Xvfb propio si no hay DISPLAY.
set -euo pipefail
RAIZ="$(cd "$(dirname "$0")/.." && pwd)"
cd "$RAIZ"
for proyecto in nuevoProteo.Proteo.Arquitectura/nuevoProteo.Proteo.Arquitectura.csproj \
                tests/Framework.Tests/Framework.Tests.csproj tests/Proteo.Tests/Proteo.Tests.csproj \
                examples/EjemploFramework/EjemploFramework.csproj; do
    dotnet build -nologo -v q "$proyecto"
done
RUNNER="$RAIZ/tests/Proteo.Tests/bin/Debug/net48/xunit.console.exe"
(cd tests/Framework.Tests/bin/Debug/net48 && mono "$RUNNER" Framework.Tests.dll -noshadow)
cd tests/Proteo.Tests/bin/Debug/net48
if [ -z "${DISPLAY:-}" ]; then
    xvfb-run -a mono xunit.console.exe Proteo.Tests.dll -noshadow
else
    mono xunit.console.exe Proteo.Tests.dll -noshadow
fi
# Ejemplo del framework, con un sumidero SMTP local (smtpd de Python 3.11) que recibe el correo
cd "$RAIZ"
python3 -W ignore -m smtpd -n -c DebuggingServer 127.0.0.1:2525 >/dev/null 2>&1 &
SUMIDERO=$!
trap 'kill $SUMIDERO 2>/dev/null || true' EXIT
sleep 1
mono examples/EjemploFramework/bin/Debug/net48/EjemploFramework.exe 127.0.0.1:2525
