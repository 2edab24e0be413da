#!/usr/bin/env bash
# Runs the robot as a user would.
set -e
dotnet build src -o bin
robot="dotnet bin/DumbRobot.dll"
$robot /x y | grep "Invalid argument /x"
$robot | grep "Connection refused"
dotnet run stubs/RobotServer.cs > server.log &
trap "kill $!" EXIT
timeout 120 bash -c "until : > /dev/tcp/127.0.0.1/9386; do sleep 1; done"
timeout 4 $robot /s localhost > robot.log || true
grep "Robot ID is 1" robot.log
grep "\$666 remaining" robot.log
grep FireWeapon server.log
