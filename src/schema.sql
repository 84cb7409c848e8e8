CREATE TABLE IF NOT EXISTS sites (
    site_id integer GENERATED ALWAYS AS IDENTITY PRIMARY KEY,
    site_owner text,
    date_create timestamp,
    view_count integer,
    site_type text,
    site_name text,
    description text,
    site_address text,
    site_level integer,
    site_mark integer,
    site_status integer,
    site_state text,
    site_city text
);
