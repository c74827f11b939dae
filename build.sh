#!/usr/bin/env bash
# Builds every part and runs the tests under Mono. Mono's System.Web replaces the configuration of
# a test AppDomain once MachineKey or an HttpContext is used, so those tests run in a second pass.
# That pass reads no App.config, so it runs with no AppDomain (Mono can hang or abort unloading one)
# and one class at a time (while one test sets HttpContext.Current, MachineKey uses other keys).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build ixvono.Framework.slnx -c Release -nologo -v quiet
runner="$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
tests=tests/ixvono.Framework.Tests/bin/Release/net48/ixvono.Framework.Tests.dll
export MONO_IOMAP=all
mono "$runner" "$tests" -noclass ixvono.Framework.Tests.SecurityTests -noclass ixvono.Framework.Tests.WebRequestTests
mono "$runner" "$tests" -class ixvono.Framework.Tests.SecurityTests -class ixvono.Framework.Tests.WebRequestTests -noappdomain -parallel none
