#!/bin/bash
# Runs all the tests: the control's (xunit under Mono), then the demo's against the page that serve.sh serves.
set -e
cd "$(dirname "$0")"
dotnet test tests/SohoCalendarServerControlCS.Tests
bash serve.sh 8089 &
trap 'kill $!' EXIT
export DEMO_URL=http://127.0.0.1:8089/DemoPage.aspx
until curl -sf -o /dev/null "$DEMO_URL"; do kill -0 $! || exit 1; sleep 1; done
node --test tests/SohoCalendarDemo/*.test.js
