#!/bin/sh
# Runs the tests ($1) with the net48 console runner under mono, from the runner's folder.
# stubs/asound.conf gives ALSA a silent device in place of a sound card, so the alarm sound plays and
# stops as it would on a machine with one. The runner writes results.xml once every test has run;
# should mono not end within a minute after that, it is ended and results.xml decides.
rm -f results.xml
ALSA_CONFIG_PATH="$(dirname "$0")/../stubs/asound.conf" mono xunit.console.exe "$1" -noshadow -noappdomain -parallel none -xml results.xml &
pid=$!
waited=0
while kill -0 "$pid" 2>/dev/null; do
    [ -s results.xml ] && waited=$((waited + 1))
    if [ "$waited" -gt 60 ]; then
        echo "mono did not end a minute after the results were written: ended, results.xml decides"
        kill -9 "$pid"
        wait "$pid"
        grep -q ' failed="0" .* errors="0"' results.xml
        exit
    fi
    sleep 1
done
wait "$pid"
