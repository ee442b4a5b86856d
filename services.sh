#!/usr/bin/env bash
# Private servers for the tests and the analytics service, kept under run/ and on loopback only:
#   pg      PostgreSQL on 127.0.0.1:55432 (the analytics service creates its database)
#   rabbit  RabbitMQ on 127.0.0.1:5672 (user guest), its port mapper epmd on 127.0.0.1:54369
# usage: bash services.sh start|stop [pg|rabbit]   (both when none is named)
set -u
cd "$(dirname "$0")"
RUN="$PWD/run"; mkdir -p "$RUN"; chmod 755 "$RUN"
PGBIN=$(ls -d /usr/lib/postgresql/*/bin | tail -1)
PGDATA="$RUN/pg"
RMQ="$RUN/rabbit"
RMQBIN=/usr/lib/rabbitmq/bin
NODE=analytics@localhost
export HOME="$RMQ" RABBITMQ_NODENAME=$NODE RABBITMQ_NODE_IP_ADDRESS=127.0.0.1 RABBITMQ_NODE_PORT=5672 \
  RABBITMQ_DIST_PORT=25672 ERL_EPMD_ADDRESS=127.0.0.1 ERL_EPMD_PORT=54369 RABBITMQ_MNESIA_BASE="$RMQ/mnesia" \
  RABBITMQ_LOG_BASE="$RMQ/log" RABBITMQ_PID_FILE="$RMQ/pid" RABBITMQ_ENABLED_PLUGINS_FILE="$RMQ/enabled_plugins" \
  RABBITMQ_CONFIG_FILE="$RMQ/rabbitmq.conf" RABBITMQ_CONF_ENV_FILE="$RMQ/env" \
  RABBITMQ_SERVER_ADDITIONAL_ERL_ARGS="-kernel inet_dist_use_interface {127,0,0,1}"

pg_start() {
  if [ ! -f "$PGDATA/PG_VERSION" ]; then
    mkdir -p "$PGDATA"; chown postgres "$PGDATA"; chmod 700 "$PGDATA"
    su postgres -c "$PGBIN/initdb -D $PGDATA -U postgres --auth=trust -E UTF8" >/dev/null || return 1
  fi
  su postgres -c "$PGBIN/pg_ctl -D $PGDATA -l $PGDATA/log -o '-h 127.0.0.1 -p 55432 -k $PGDATA' -w start" >/dev/null
}
pg_stop() { su postgres -c "$PGBIN/pg_ctl -D $PGDATA -m fast -w stop" >/dev/null; }

rabbit_start() {
  mkdir -p "$RMQ"; echo '[].' > "$RMQ/enabled_plugins"; : > "$RMQ/env"; : > "$RMQ/rabbitmq.conf"
  $RMQBIN/rabbitmq-server -detached >/dev/null 2>&1
  $RMQBIN/rabbitmqctl -n $NODE wait "$RMQ/pid" --timeout 60 >/dev/null
}
rabbit_stop() {
  $RMQBIN/rabbitmqctl -n $NODE stop "$RMQ/pid" >/dev/null 2>&1
  # The port mapper that the broker started on its private port: stopped by its own command.
  epmd -kill >/dev/null 2>&1; true
}

what=${2:-all}
for s in pg rabbit; do
  if [ "$what" = all ] || [ "$what" = $s ]; then ${s}_$1 || { echo "services.sh: $s $1 failed" >&2; exit 1; }; fi
done
