-- Esquema PostgreSQL de las tablas ICONECTA (Persistencia/Repositorio/ICONECTA/PROT_*.cs): una tabla
-- por clase y una columna por propiedad pública escribible (string -> varchar(4000), int -> integer,
-- long -> bigint, decimal -> numeric, DateTime/DateTime? -> timestamp). Lo aplica
-- tools/iniciar-postgres.sh; se puede volver a aplicar (idempotente).
-- Además da en la base de datos lo que el SQL de Oracle del código espera: la vista DUAL con SYSDATE
-- (GestorOracle.probarComunicacion) y TO_DATE(texto, 'DD/MM/RRRR HH24:MI:SS') devolviendo fecha y
-- hora (RegistroDeDatos.generarINSERT/generarUPDATE); NVL(entero, entero)
-- (PROT_PROCESO_TRAZAS.dameMaxID) y LIKE sobre columnas enteras, que Oracle compara como texto
-- (eliminarPorAMYYYY, PROT_CUESTIONARIOWEB.obtenerPorAMYYYY).

CREATE OR REPLACE VIEW dual AS SELECT LOCALTIMESTAMP(0) AS sysdate;

CREATE OR REPLACE FUNCTION public.to_date(text, text) RETURNS timestamp
    LANGUAGE sql STABLE
    AS $$ SELECT pg_catalog.to_timestamp($1, replace(replace($2, 'RRRR', 'YYYY'), 'RR', 'YY'))::timestamp $$;

CREATE OR REPLACE FUNCTION public.nvl(integer, integer) RETURNS integer
    LANGUAGE sql IMMUTABLE
    AS $$ SELECT COALESCE($1, $2) $$;

CREATE OR REPLACE FUNCTION public.like_entero(integer, text) RETURNS boolean
    LANGUAGE sql IMMUTABLE
    AS $$ SELECT $1::text LIKE $2 $$;

DROP OPERATOR IF EXISTS public.~~ (integer, text);
CREATE OPERATOR public.~~ (LEFTARG = integer, RIGHTARG = text, FUNCTION = public.like_entero);

-- public antes que pg_catalog, para que TO_DATE(text, text) resuelva a public.to_date.
DO $$ BEGIN
    EXECUTE format('ALTER DATABASE %I SET search_path = public, pg_catalog', current_database());
END $$;

CREATE TABLE IF NOT EXISTS prot_caracteristica (
    codigo integer,
    tipo_dato varchar(4000),
    descripcion varchar(4000),
    etiqueta varchar(4000),
    longitud_maxima integer,
    posiciones_enteras integer,
    posiciones_decimales integer,
    indicador_signo integer,
    indicador_importe integer,
    unidades_medida varchar(4000),
    id_proceso varchar(4000)
);

CREATE TABLE IF NOT EXISTS prot_caracteristica_grupo (
    codigo integer,
    descripcion varchar(4000),
    id_proceso varchar(4000)
);

CREATE TABLE IF NOT EXISTS prot_concurso (
    conc_numero varchar(4000),
    conc_fecha integer,
    id_proceso varchar(4000),
    descripcion varchar(4000),
    vigencia_fechainicial timestamp,
    vigencia_fechafinal timestamp,
    aviso varchar(4000),
    tipo_valoracion integer,
    generacion_oferta integer,
    sda integer
);

CREATE TABLE IF NOT EXISTS prot_concurso_clases (
    codigo_interno varchar(4000),
    cues_codigo integer,
    descripcion varchar(4000),
    numero_hijos integer,
    tipo_am integer,
    numero_maximo integer,
    no_mostrar integer,
    id_proceso varchar(4000)
);

CREATE TABLE IF NOT EXISTS prot_cuestionario (
    codigo integer,
    descripcion_corta varchar(4000),
    id_proceso varchar(4000)
);

CREATE TABLE IF NOT EXISTS prot_cuestionarioweb (
    codigo integer,
    codigo_interno varchar(4000),
    cues_codigo integer
);

CREATE TABLE IF NOT EXISTS prot_def_cuestionario (
    cues_codigo integer,
    cara_codigo integer,
    grca_codigo integer,
    list_codigo integer,
    orden integer,
    valor_maximo varchar(4000),
    valor_minimo varchar(4000),
    consignacion varchar(4000),
    valor_defecto varchar(4000),
    cumplimiento varchar(4000),
    indicaciones varchar(4000),
    lista_tipo integer,
    lista_separador varchar(4000),
    desccorta_compone integer,
    desclarga_compone integer,
    importegebac integer,
    desclarga_orden integer,
    valoracion integer,
    indicador_etiqueta integer
);

CREATE TABLE IF NOT EXISTS prot_estados_tramites_am (
    cod_estado bigint,
    desc_estado varchar(4000)
);

CREATE TABLE IF NOT EXISTS prot_hist_tramites_am (
    id_tramite varchar(4000),
    id_estado integer,
    fecha_cambio_estado timestamp,
    actor_cambio_estado varchar(4000)
);

CREATE TABLE IF NOT EXISTS prot_lista_valor (
    codigo integer,
    descripcion varchar(4000),
    id_proceso varchar(4000)
);

CREATE TABLE IF NOT EXISTS prot_proceso (
    id_tramite varchar(4000),
    id_proceso varchar(4000),
    id_tipo_proceso integer,
    fecha_inicio_ejecucion timestamp,
    fecha_fin_ejecucion timestamp,
    id_estado integer
);

CREATE TABLE IF NOT EXISTS prot_proceso_docs (
    id_proceso varchar(4000),
    nombre varchar(4000),
    ref_alfresco varchar(4000)
);

CREATE TABLE IF NOT EXISTS prot_proceso_infoxls (
    id_celda varchar(4000),
    nombre_hoja varchar(4000),
    id_info varchar(4000),
    valor varchar(4000),
    id_proceso varchar(4000),
    fecha_alta_registro timestamp,
    fila integer,
    columna varchar(4000)
);

CREATE TABLE IF NOT EXISTS prot_proceso_trazas (
    id_proceso varchar(4000),
    id_traza integer,
    id_tipo_traza integer,
    funcionalidad varchar(4000),
    descripcion_corta varchar(4000),
    descripcion_larga varchar(4000),
    fecha_alta_registro timestamp
);

CREATE TABLE IF NOT EXISTS prot_relacionweb (
    id_proceso varchar(4000),
    cuwe_codigo integer,
    descripcion varchar(4000)
);

CREATE TABLE IF NOT EXISTS prot_tipo_proceso (
    id_tipo_proceso integer,
    descripcion varchar(4000)
);

CREATE TABLE IF NOT EXISTS prot_tipo_traza (
    id_tipo_traza integer,
    descripcion varchar(4000),
    ambito varchar(4000)
);

CREATE TABLE IF NOT EXISTS prot_tramites_am (
    id_tramite varchar(4000),
    descripcion varchar(4000),
    descripcion_version varchar(4000),
    acuerdo_marco varchar(4000),
    vigente integer,
    ref_alfresco varchar(4000),
    doc_version varchar(4000),
    observaciones varchar(4000),
    bloqueado integer,
    sda integer
);

CREATE TABLE IF NOT EXISTS prot_valor (
    codigo integer,
    valor varchar(4000),
    indicador_original integer,
    id_proceso varchar(4000)
);

CREATE TABLE IF NOT EXISTS prot_valor_lista (
    valo_codigo integer,
    liva_codigo integer
);

