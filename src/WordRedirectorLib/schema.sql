create table if not exists files (file_name text primary key, file_content bytea not null);
